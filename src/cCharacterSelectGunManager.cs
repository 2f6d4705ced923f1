/*
 * Drives the two hand-held weapons on the character select screen: SetupGuns sets both to render
 * queue 3001 and ResetGuns passes -1 instead, while the other calls show, hide or animate either
 * gun or both. Each call checks its gun reference first, so an unassigned hand is ignored.
 */
using UnityEngine;

public class cCharacterSelectGunManager : MonoBehaviour 
{
	public cWeapon	m_LeftHandGun;
	public cWeapon	m_RightHandGun;
		
	public void SetupGuns() 
	{
		if(m_LeftHandGun)
		{
			m_LeftHandGun.SetMaterialRenderQueue(3001);
		}
		
		if(m_RightHandGun)
		{
			m_RightHandGun.SetMaterialRenderQueue(3001);
		}
	}
	
	public void ResetGuns()
	{
		if(m_LeftHandGun)
		{
			m_LeftHandGun.SetMaterialRenderQueue(-1);
		}
		
		if(m_RightHandGun)
		{
			m_RightHandGun.SetMaterialRenderQueue(-1);
		}
	}
	
	/// <summary>
	/// Zero hides the gun, skipping the call if it is already inactive; any other value shows it.
	/// </summary>
	public void SetLeftGunVisible(int visible)
	{
		if(m_LeftHandGun)
		{
			if(visible == 0)
			{
				if(m_LeftHandGun.gameObject.activeSelf)
				{
					m_LeftHandGun.gameObject.SetActive(false);	
				}
			}
			else
			{
				m_LeftHandGun.gameObject.SetActive(true);			
			}
		}
	}
	
	public void SetRightGunVisible(int visible)
	{
		if(m_RightHandGun)
		{	
			if(visible == 0)
			{
				if(m_RightHandGun.gameObject.activeSelf)
				{
					m_RightHandGun.gameObject.SetActive(false);			
				}
			}
			else
			{
				m_RightHandGun.gameObject.SetActive(true);			
			}
		}
	}
	public void SetBothGunsVisible(int visible)
	{
		SetRightGunVisible(visible);	
		SetLeftGunVisible(visible);		
	}
	
	public void PlayLeftGunAnimation()
	{
		if(m_LeftHandGun)
		{
			m_LeftHandGun.PlayAnimation();
		}
	}
	
	public void PlayRightGunAnimation()
	{
		if(m_RightHandGun)
		{
			m_RightHandGun.PlayAnimation();
		}
	}
	
	public void PlayBothGunAnimation()
	{
		PlayLeftGunAnimation();	
		PlayRightGunAnimation();
	}
}
