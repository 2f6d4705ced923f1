/*
 * Adds the named layer to the popup camera's culling mask while enabled, and removes it when
 * disabled.
 */
using UnityEngine;

public class cPopupCameraLayerHelper : MonoBehaviour
{
	public string m_LayerName = string.Empty;

	void OnEnable ()
	{
		if(cUICameraManager.GetInstance() != null &&
		   cUICameraManager.GetInstance().GetPopupCamera() != null)
		{
			// The & 31 keeps the shift in range, so layer 8 sets mask bit 256. NameToLayer returns
			// -1 for an unknown name, which masks to layer 31.
			cUICameraManager.GetInstance().GetPopupCamera().cullingMask |= 1 <<(LayerMask.NameToLayer(m_LayerName) & 31);   
		}
	}
	
	void OnDisable ()
	{
		if(cUICameraManager.GetInstance() != null &&
		   cUICameraManager.GetInstance().GetPopupCamera() != null)
		{
			cUICameraManager.GetInstance().GetPopupCamera().cullingMask &= ~(1 <<(LayerMask.NameToLayer(m_LayerName) & 31));
		}
	}
}
