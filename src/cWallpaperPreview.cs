/*
 * Persistent singleton that shows a wallpaper texture from Resources in a RawImage and unloads it
 * on close. The RawImage comes from the inspector, this object or a child.
 */
using UnityEngine;
using UnityEngine.UI;

public class cWallpaperPreview : MonoBehaviour
{
	public RawImage m_RawImageObject;
	public GameObject m_PreviewObject;
	
	private static cWallpaperPreview m_Instance;

	void Awake()
	{
		if(m_Instance == null) 
		{
			m_Instance = this;    
			DontDestroyOnLoad(gameObject); 
		}else {
			DestroyImmediate(gameObject);
		}
	}
	
	void Start()
	{
		SetupRawImage();
	}
	
	public static cWallpaperPreview GetInstance()
	{
		return m_Instance;
	}

	public void SetPreviewObjectActive(bool active)
	{
		if(m_PreviewObject != null)
		{
			m_PreviewObject.SetActive(active);
		}
	}

	void SetupRawImage()
	{
		if(m_RawImageObject == null)
		{
			m_RawImageObject = GetComponent<RawImage>();
		}

		if(m_RawImageObject == null)
		{
			m_RawImageObject = GetComponentInChildren<RawImage>();
		}
	}

	public void LoadAndDisplayImage(string path)
	{
		// Resolving again covers the reference cleared by UnloadAndClose, so the preview can be
		// reopened.
		SetupRawImage();
		m_RawImageObject.texture = Resources.Load<Texture2D>(path);
	}

	public void UnloadAndClose()
	{
		if(m_RawImageObject.texture != null)
		{
			Resources.UnloadAsset(m_RawImageObject.texture);
			m_RawImageObject.texture = null;
			m_RawImageObject = null;
			Resources.UnloadUnusedAssets();
		}

		// The preview is hidden even when no texture was loaded.
		SetPreviewObjectActive(false);
	}
}
