/*
 * Prepares the menu character on this object for the results screen. It enlarges the shadow and
 * picks the equipped character on every enable. While the object is enabled, the Results3DObject
 * camera layer is shown.
 */
using UnityEngine;

[RequireComponent(typeof(c3DMenuCharacter))]
public class cResults3DCharacterControl : MonoBehaviour
{
	c3DMenuCharacter m_Character;

	// Use this for initialization
	void Start ()
	{
		m_Character = GetComponent<c3DMenuCharacter>();		
		if(m_Character)
		{
			m_Character.m_Shadow.SetScale(2);
		}
	}

	void OnEnable()
	{
		// OnEnable runs before Start, so on the first enable the character is fetched here and
		// placed at local z 900. Later enables reuse the cached reference.
		if(m_Character == null)
		{
			m_Character = GetComponent<c3DMenuCharacter>();
			
			if(m_Character)
			{
				if(m_Character.m_Shadow != null)
				{
					m_Character.m_Shadow.SetScale(2);
				}
				
				Vector3 newCamera = m_Character.transform.localPosition;
				newCamera.z = 900;
				m_Character.transform.localPosition = newCamera;
			}
		}

		if(m_Character 
		   && cSaveDataComponent_Player.GetInstance()
		   && cSaveDataComponent_Player.GetInstance().GetSaveData() != null)
		{
			m_Character.ChangeCharacter(cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter());
		}

		if(cUIManager.GetInstance())
		{
			cUIManager.GetInstance().UICameraShowLayer("Results3DObject");
		}
	}
	
	void OnDisable()
	{
		if(cUIManager.GetInstance())
		{
			cUIManager.GetInstance().UICameraHideLayer("Results3DObject");
		}
	}
}
