using UnityEngine;

/// <summary>
/// Persistent singleton holding the cameras that render the gems and microfilms previews. Both
/// start hidden, and cIAPShow toggles them.
/// </summary>
public class cIAP3DObjectManager : MonoBehaviour 
{
    public Camera			m_Gems;
	public Camera			m_Microfilms;
	#region Singleton Management

	/// <summary>
	/// The instance of the cIAP3DObjectManager object.
	/// </summary>
	private static cIAP3DObjectManager m_Instance = null;

	/// <summary>
	/// Called by Unity3D. Used to implement the Singleton pattern which ensures that only one object of type cIAP3DObjectManager
	/// can exist at any one time, and provides a global access point to the cIAP3DObjectManager.
	/// </summary>
	private void Awake()
	{
 		if (m_Instance == null)
 		{
			m_Instance = this;
							
			DontDestroyOnLoad(gameObject);
 		}
 		else
 		{
 			// Any later copy is destroyed immediately, so GetInstance always returns the first one
 			// loaded.
 			DestroyImmediate(gameObject);
 		}
	}

	void Start()
	{
		if(m_Gems != null)
		{
			m_Gems.gameObject.SetActive(false);
		}

		if(m_Microfilms != null)
		{
			m_Microfilms.gameObject.SetActive(false);
		}
	}

	public static cIAP3DObjectManager GetInstance()
	{
		return m_Instance;
	}

	public void ShowGems(bool show)
	{
		if(m_Gems != null)
		{
			m_Gems.gameObject.SetActive(show);
		}
	}

	public void ShowMicrofilms(bool show)
	{
		if(m_Microfilms != null)
		{
			m_Microfilms.gameObject.SetActive(show);
		}
	}

	#endregion Singleton Management
}
