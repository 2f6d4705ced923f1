// Stands in for the game's remote data service (messages from the studio): there is no server, so no message ever arrives.
using UnityEngine;

public class cRemoteDataManager : MonoBehaviour
{
	private static cRemoteDataManager m_Instance = null;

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

	public static cRemoteDataManager GetInstance()
	{
		return m_Instance;
	}

	public bool HasGotNewFFMessage()
	{
		return false;
	}

	public void SetFFMessageShown()
	{
	}

	/// <summary>
	/// No message was downloaded, so all three come back empty.
	/// </summary>
	public void GetFFMessageContents(out string title, out string body, out string url)
	{
		title = string.Empty;
		body = string.Empty;
		url = string.Empty;
	}
}
