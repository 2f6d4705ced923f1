// Stands in for the in-house native device helper (FatApp): no other app plays audio, and the camera roll is a folder under Application.persistentDataPath.
using System.IO;
using UnityEngine;

public class FatApp : MonoBehaviour
{
	private const string m_CameraRollFolder = "CameraRoll";

	private static FatApp m_Instance = null;

	void Awake()
	{
		if(m_Instance == null)
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public static FatApp GetInstance()
	{
		return m_Instance;
	}

	/// <summary>
	/// Nothing else on this machine plays through the game's audio session.
	/// </summary>
	public bool IsOtherAudioPlaying()
	{
		return false;
	}

	/// <summary>
	/// Writes the texture as a PNG named after it into the camera roll folder. The engine stand-in
	/// keeps no pixels, so the image is a blank one of the texture's size.
	/// </summary>
	public void SaveTextureToCameraRoll(Texture2D texture)
	{
		string folder = Path.Combine(Application.persistentDataPath, m_CameraRollFolder);
		Directory.CreateDirectory(folder);

		string fileName = string.IsNullOrEmpty(texture.name) ? "image" : Path.GetFileName(texture.name);
		string path = Path.Combine(folder, fileName + ".png");
		CorePng.WriteBlank(path, System.Math.Max(1, texture.width), System.Math.Max(1, texture.height));
		Debug.Log("FatApp: saved " + path);
	}
}
