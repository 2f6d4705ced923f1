/*
 * Holds one boost's type settings, store upgrade level, particle effects and UI animation. The
 * upgrade level starts at -1, so UpdateBoostUpgradeLevel must run before IsBoostUnlocked or
 * GetBoostUpgradeLevel report store data. EnableBoost switches all effects together and, on
 * deactivation, disables the object, which runs OnDisable and stops the UI animation.
 */
using UnityEngine;

public class cBoost : MonoBehaviour {
	
	public cBoostsManager.eBoosts 		m_BoostType;
	public cBoostsManager.eMagnet 		m_MagnetType;
	public cBoostsManager.eJetpack 		m_JetpackType;
	public cBoostsManager.eSloMo		m_SloMoType;
	public cBoostsManager.eCloak		m_CloakType;
    public cBoostsManager.eMultiplier	m_MultiplierType;
    public	bool						m_bBoostPlaced;
	public	bool						m_bBoostActive;
	public	float[]						m_fTime = new float[3];

#region StoreVersion
	// This is the name of the virtual good in the store
	public string m_StoreItemName = string.Empty;
	/// <summary>
	/// Stays -1 until a store lookup runs for a non-empty name; IsBoostUnlocked treats any level of
	/// 0 or above as unlocked.
	/// </summary>
	private int m_CurrentUpgradeLevel = -1;
	public void UpdateBoostUpgradeLevel()
	{
		// An empty store name skips the lookup and keeps the previous level.
		if (m_StoreItemName.Length > 0)
		{
			m_CurrentUpgradeLevel = ElneRex.cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel(m_StoreItemName);
		}
	}
    
	public bool IsBoostUnlocked()
	{
		return (m_CurrentUpgradeLevel > -1);
	}

	public int GetBoostUpgradeLevel()
	{
		return m_CurrentUpgradeLevel;
	}
	
	public string GetStoreName()
	{
		return m_StoreItemName;
	}
#endregion
	
	public	float						m_fCurrentTimer;
	public	GameObject[]				m_EffectsList;
	public	ParticleSystem				m_SloMoEffect;
	private Animation					m_UIAnimation;
	public float 						m_fMaxTimer;

	void Awake()
	{
		if(m_SloMoEffect)
		{
			m_SloMoEffect.gameObject.SetActive(false);
		}
		m_UIAnimation = this.GetComponent<Animation>();
	}

	void OnEnable()
	{
		if (m_EffectsList != null)
		{
			// Effects are hidden on each enable, so they show only after EnableBoost turns them
			// on.
			for (int i = 0; i < m_EffectsList.Length; i++)
			{
				if (m_EffectsList[i])
				{
					m_EffectsList[i].SetActive(false);
				}
			}
		}
	}
	
	void OnDisable()
	{
		StopUIAnimation();
	}

	// This is called when the boost is activated or deactivated
	public void EnableBoost(bool active, bool startParticles = true)
	{
		m_bBoostActive = active;
		m_bBoostPlaced = false;
		if(m_SloMoEffect)
		{
			// Effects show only when active and startParticles are both true, so EnableBoost(true,
			// false) activates the boost with effects hidden.
			m_SloMoEffect.gameObject.SetActive(active && startParticles);
		}
		// Turn the attached effects on or off
		if (m_EffectsList != null)
		{
			for (int i = 0; i < m_EffectsList.Length; i++)
			{
				if (m_EffectsList[i])
				{
					m_EffectsList[i].SetActive(active && startParticles);
				}
			}
		}
		
		if (!active)
		{
			this.gameObject.SetActive(false);
		}
	}

	public void StartUIAnimation()
	{
		if (m_UIAnimation != null)
		{
			m_UIAnimation.Play();
		}
	}

	public void StopUIAnimation()
	{
		if (m_UIAnimation != null)
		{
			m_UIAnimation.Stop();
		}
	}		
}
