/*
 * Hides everything the main camera draws by zeroing its culling mask, and later restores the saved
 * mask. The camera is found by the "MainCamera" tag on first use.
 */
using UnityEngine;

public class cDisableMainCamera : MonoBehaviour 
{
	private Camera m_MainCamera;
	private int m_SavedCameraCullingMask;
	
	
	void Start()
	{
		GetMainCamera();
	}
	
	void GetMainCamera()
	{
		if (m_MainCamera == null)
		{
			m_MainCamera = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
		}
	}
	
	public void DisableCamera()
	{	
		GetMainCamera();
		if (m_MainCamera)
		{
			// Calling DisableCamera twice saves the already zeroed mask, and EnableCamera before
			// any DisableCamera restores the field's default of 0.
			m_SavedCameraCullingMask = m_MainCamera.cullingMask;
			m_MainCamera.cullingMask = 0;
		}
	}
	
	public void EnableCamera()
	{	
		GetMainCamera();
		if (m_MainCamera)
		{
			m_MainCamera.cullingMask = m_SavedCameraCullingMask;
		}
	}
}
