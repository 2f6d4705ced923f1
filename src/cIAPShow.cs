/*
 * Shows the gem or microfilm 3D camera held by cIAP3DObjectManager while this component is
 * enabled, and hides it when disabled, according to m_ShowIAPType.
 */
using UnityEngine;

public class cIAPShow : MonoBehaviour 
{
	public enum eShowIAP
	{
		GEMS,
		MICROFILMS
	}
	public eShowIAP m_ShowIAPType = eShowIAP.GEMS;

	void OnEnable()
	{		
		ShowIAP(true);
	}

	void OnDisable()
	{
		ShowIAP(false);
	}

	private void ShowIAP(bool show)
	{
		// Without the manager singleton, this logs an error and changes nothing.
		if(cIAP3DObjectManager.GetInstance() == null)
		{
			Debug.LogError("Can not find cIAP3DObjectManager. This should be a component in the main scene");
			return;
		}

		switch(m_ShowIAPType)
		{
			case eShowIAP.GEMS:
				cIAP3DObjectManager.GetInstance().ShowGems(show);
				break;
			case eShowIAP.MICROFILMS:
				cIAP3DObjectManager.GetInstance().ShowMicrofilms(show);
				break;
		}
	}
}
