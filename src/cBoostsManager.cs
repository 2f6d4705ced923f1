/*
 * Runs the timed gadget boosts (magnet, jetpack, slow motion, cloak, score multiplier), with at
 * most one active at a time, held in m_ActiveBoost. Awake sorts the child boosts, camera and
 * pickups into per-type slots and a store-name map, and Start registers with the game manager.
 * EnableBoost picks the highest unlocked variant, attaches it to the character and sets its timer;
 * Update counts that timer down, drives the progress bars and calls DisableBoost at zero. Leaving
 * jetpack or cloak starts a blinking invincibility cooldown, and leaving slow motion eases
 * Time.timeScale back to 1. PickupBoost adds slow-motion charges and EnableBoost spends them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class cBoostsManager : MonoBehaviour {
	[System.Serializable]
	public class cShaderSettings
	{
		public string name;
		public Texture2D texture;
	}

	/// <summary>
	/// BOOST_COUNT doubles as a "none" value: it is the default argument of IsBoostActive and
	/// DisableBoost, and EnableBoost treats cTweakables.m_BoostSpawned equal to it as "no forced
	/// boost".
	/// </summary>
	public enum eBoosts
	{
		BOOST_MAGNET = 0,
		BOOST_JETPACK,
		BOOST_SLOMO,
		BOOST_CLOAK,
		BOOST_MULTIPLIER,

		BOOST_COUNT,
		COUNT_GADGET_BOOSTS = BOOST_COUNT, // every boost above has a gadget pickup in m_Pickups
		BOOST_DRONE // the drone is not run by this manager
	}
	
	/// <summary>
	/// Each variant enum has only ORIGINAL, so each per-type array below has length 1 and Awake
	/// fills slot 0 from the boost's matching variant field.
	/// </summary>
	public enum eMagnet
	{
		ORIGINAL = 0,

		COUNT
	}
	
	public enum eJetpack
	{
		ORIGINAL = 0,
		
		COUNT
	}
	
	public enum eSloMo
	{
		ORIGINAL = 0,
		
		COUNT
	}

	public enum eCloak
	{
		ORIGINAL = 0,

		COUNT
	}

	public enum eMultiplier
	{
		ORIGINAL = 0,

		COUNT
	}

	public cBoost[] m_BoostMagnet = new cBoost[(int)eMagnet.COUNT];
	public cBoost[] m_BoostJetpack = new cBoost[(int)eJetpack.COUNT];
	public cBoost[] m_BoostSloMo = new cBoost[(int)eSloMo.COUNT];
	public cBoost[] m_BoostCloak = new cBoost[(int)eCloak.COUNT];
	public cBoost[] m_BoostMultiplier = new cBoost[(int)eMultiplier.COUNT];
	
	public GameObject m_PickupEffect;
	/// <summary>
	/// Indexed by each pickup's m_Type in Awake; ResetGame and ResetWorldPosition dereference every
	/// slot, so each of the five needs a pickup child.
	/// </summary>
	public cGenericPickup[] m_Pickups = new cGenericPickup[5];
	/// <summary>
	/// Length in seconds of the post-boost invincibility; Awake splits it into 12 blink steps.
	/// </summary>
	public float m_BoostAfterUseInvincibilityTime = 3.0f;

	public bool m_bInvicibilityCooldown;
	private float m_fInvicibilityCooldownTimer;
	/// <summary>
	/// Length of one blink step, set in Awake to m_BoostAfterUseInvincibilityTime / 12, for example
	/// 3.0 / 12 = 0.25 seconds.
	/// </summary>
	private float m_BoostInvicibilityTick = 1.0f;

	private bool m_bSloMoCooldown = false;
	public int m_SloMoAvailable;
	/// <summary>
	/// Real-time stamp of the last slow-motion step; slow motion measures with
	/// Time.realtimeSinceStartup because Time.deltaTime shrinks with Time.timeScale.
	/// </summary>
	private double m_SloMoPreviousTime;

	private cBoost m_ActiveBoost = null;

	Camera m_CameraForRenderTextures;
	cGameManager m_GameManager;
	cEasyMenu m_EasyMenu;

	[Header("Cloak Shader Settings")]
	public Shader[] m_CloakShaders = new Shader[1];
	
	/// <summary>
	/// Maps each non-empty store name to its boost; Dictionary.Add throws if two child boosts share
	/// a store name.
	/// </summary>
	Dictionary<string, cBoost> m_BoostStoreNames = new Dictionary<string, cBoost>();
	
	void Awake()
	{
		// Computed here so a value set in the Inspector is used.
		m_BoostInvicibilityTick = m_BoostAfterUseInvincibilityTime / 12;
		cBoost boost = null;
		for (int i = 0; i < transform.childCount; i++)
		{
			boost = transform.GetChild(i).GetComponent<cBoost>();
			if (boost)
			{
				switch (boost.m_BoostType)
				{
				case eBoosts.BOOST_MAGNET: m_BoostMagnet[(int)boost.m_MagnetType] = boost; break;
				case eBoosts.BOOST_JETPACK: m_BoostJetpack[(int)boost.m_JetpackType] = boost; break;
				case eBoosts.BOOST_SLOMO: m_BoostSloMo[(int)boost.m_SloMoType] = boost; break;
				case eBoosts.BOOST_CLOAK: m_BoostCloak[(int)boost.m_CloakType] = boost; break;
				case eBoosts.BOOST_MULTIPLIER: m_BoostMultiplier[(int)boost.m_MultiplierType] = boost; break;
				}
				string boostStoreName = boost.GetStoreName();
				if (boostStoreName.Length > 0)
				{
					m_BoostStoreNames.Add(boostStoreName, boost);
				}
				// Every boost starts disabled and inactive until EnableBoost places it on the
				// character.
				boost.EnableBoost(false, true);
				boost.gameObject.SetActive(false);
			}
			else if ( transform.GetChild(i).GetComponent<Camera>() )
			{
				m_CameraForRenderTextures = transform.GetChild(i).GetComponent<Camera>();
				// Kept disabled so the camera only renders when something turns it on.
				m_CameraForRenderTextures.enabled = false;
			}
			else
			{
				cGenericPickup pickup = transform.GetChild(i).GetComponent<cGenericPickup>();
				if (pickup)
				{
					m_Pickups[(int)pickup.m_Type] = pickup;
					// Each pickup gets its own copy of m_PickupEffect, placed at the pickup's
					// origin, rotated -90 degrees about X and at unit scale.
					GameObject pickupEffect = Instantiate(m_PickupEffect) as GameObject;
					pickupEffect.transform.parent = pickup.transform;
					pickupEffect.transform.localPosition = new Vector3(0,0,0);
					pickupEffect.transform.localEulerAngles = new Vector3(-90, 0, 0);
					pickupEffect.transform.localScale = Vector3.one;
	
					m_Pickups[(int)pickup.m_Type].gameObject.SetActive(false);
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		m_GameManager = cGameManager.GetInstance();
		m_EasyMenu = cEasyMenu.GetInstance();
		// Registers this manager on the game manager before the upgrade coroutine runs.
		m_GameManager.m_BoostsManager = this;

		StartCoroutine(UpdateBoostUpgrades());
	}

	/// <summary>
	/// Order matters: DisableBoost can set m_bSloMoCooldown (slow motion) or start the
	/// invincibility cooldown (jetpack or cloak), and the checks below then undo those effects
	/// before both flags are cleared.
	/// </summary>
	public void ResetGame()
	{
		m_SloMoAvailable = 0;
        if ( m_ActiveBoost != null )
        {
            DisableBoost(m_ActiveBoost.m_BoostType);
        }
        if (m_bInvicibilityCooldown) {
            m_GameManager.GetCharacterController().SetInvincible(false);
			m_GameManager.GetCharacterController().SwitchCloakEffect(false, false);
		}
		if (m_bSloMoCooldown)
			Time.timeScale = 1; 		

		m_bInvicibilityCooldown = false;
		m_bSloMoCooldown = false;
		for (int i = 0; i < (int)eMagnet.COUNT; i++) 
		{
			m_BoostMagnet[i].m_bBoostActive = false;
			m_BoostMagnet[i].m_bBoostPlaced = false;
			m_BoostMagnet[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < (int)eJetpack.COUNT; i++) 
		{
			m_BoostJetpack[i].m_bBoostActive = false;
			m_BoostJetpack[i].m_bBoostPlaced = false;
			m_BoostJetpack[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < (int)eSloMo.COUNT; i++) 
		{
			m_BoostSloMo[i].m_bBoostActive = false;
			m_BoostSloMo[i].m_bBoostPlaced = false;
			m_BoostSloMo[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < (int)eCloak.COUNT; i++) 
		{
			m_BoostCloak[i].m_bBoostActive = false;
			m_BoostCloak[i].m_bBoostPlaced = false;
			m_BoostCloak[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < (int)eMultiplier.COUNT; i++) 
		{
			m_BoostMultiplier[i].m_bBoostActive = false;
			m_BoostMultiplier[i].m_bBoostPlaced = false;
			m_BoostMultiplier[i].gameObject.SetActive(false);
		}
		
		// Also hides every pickup, so the next run starts with none in the world.
		for (int i = 0; i < m_Pickups.Length; i++)
		{
			m_Pickups[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Unlike ResetGame, this leaves cooldowns and slow-motion charges as they are and only ends
	/// the boost and hides the in-game slow-motion button, pause button and bars.
	/// </summary>
	public void OnRunnerDeath()
	{
		cBoost boost = IsBoostActive();
		if ( boost != null )
		{
			DisableBoost(boost.m_BoostType);
		}
		m_EasyMenu.HideButton(cButton.eButton.INGAME_SLOMO);
		m_EasyMenu.HideButton(cButton.eButton.INGAME_PAUSE);
		m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.SLOMO);
		m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.JETPACK);
		m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.CLOAK);
		m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.MAGNET);
	}

	// Update is called once per frame
	void Update () {
		// While dead or paused, the stamp keeps moving forward, so the next slow-motion step does
		// not count real time spent paused.
		if ( !m_GameManager.IsRunnerAlive() || m_GameManager.IsGamePaused() )
		{
			m_SloMoPreviousTime = Time.realtimeSinceStartup;
			return;
		}
		if (m_ActiveBoost != null)
		{
			if ( m_ActiveBoost.m_fCurrentTimer > 0 )
			{
				switch (m_ActiveBoost.m_BoostType)
				{
				case eBoosts.BOOST_MAGNET:
					m_ActiveBoost.m_fCurrentTimer = Mathf.Max(0, m_ActiveBoost.m_fCurrentTimer - Time.deltaTime);
					m_EasyMenu.UpdateBar(cIngameProgressBar.eProgressBar.MAGNET, m_ActiveBoost.m_fCurrentTimer/m_ActiveBoost.m_fMaxTimer);
					break;
				case eBoosts.BOOST_JETPACK:
					m_ActiveBoost.m_fCurrentTimer = Mathf.Max(0, m_ActiveBoost.m_fCurrentTimer - Time.deltaTime);
					m_EasyMenu.UpdateBar(cIngameProgressBar.eProgressBar.JETPACK, m_ActiveBoost.m_fCurrentTimer/m_ActiveBoost.m_fMaxTimer);
					break;
				case eBoosts.BOOST_SLOMO:
					// Real seconds since the last step; slow motion is timed in real time so its
					// length does not stretch as Time.timeScale drops.
					float timeDif = (Time.realtimeSinceStartup - (float)m_SloMoPreviousTime);
					m_ActiveBoost.m_fCurrentTimer = Mathf.Max(0, m_ActiveBoost.m_fCurrentTimer - timeDif);
					
					if (Time.timeScale > cTweakables.m_fSloMoSpeed)
						Time.timeScale = Mathf.Max(Time.timeScale - (timeDif * 0.5f), cTweakables.m_fSloMoSpeed); 
					
					m_EasyMenu.UpdateBar(cIngameProgressBar.eProgressBar.SLOMO, m_ActiveBoost.m_fCurrentTimer/m_ActiveBoost.m_fMaxTimer);
					m_SloMoPreviousTime = Time.realtimeSinceStartup;
					break;
				case eBoosts.BOOST_CLOAK:
					m_ActiveBoost.m_fCurrentTimer = Mathf.Max(0, m_ActiveBoost.m_fCurrentTimer - Time.deltaTime);
					m_EasyMenu.UpdateBar(cIngameProgressBar.eProgressBar.CLOAK, m_ActiveBoost.m_fCurrentTimer/m_ActiveBoost.m_fMaxTimer);
					break;
				case eBoosts.BOOST_MULTIPLIER:
					m_ActiveBoost.m_fCurrentTimer = Mathf.Max(0, m_ActiveBoost.m_fCurrentTimer - Time.deltaTime);
					m_EasyMenu.UpdateBar(cIngameProgressBar.eProgressBar.MULTIPLIER_GADGET, m_ActiveBoost.m_fCurrentTimer / m_ActiveBoost.m_fMaxTimer);
					break;
				}
				
				if (m_ActiveBoost.m_fCurrentTimer == 0)
				{
					DisableBoost(m_ActiveBoost.m_BoostType);
				}
			}
		}
		
		if (m_bInvicibilityCooldown)
		{
			// Blink: the loop finds the first step i where the remaining time is below i * tick,
			// and odd i turns the cloak effect on. With a 0.25 s tick, 2.6 s left gives i = 11
			// (on) and 2.4 s gives i = 10 (off), so it toggles every 0.25 s. In the first step no
			// i matches and nothing changes.
			m_fInvicibilityCooldownTimer = Mathf.Max(0, m_fInvicibilityCooldownTimer - Time.deltaTime);

			for (int i = 0; i < 12; i++)
			{
				if (m_fInvicibilityCooldownTimer < (m_BoostInvicibilityTick * i) )
				{
					m_GameManager.GetCharacterController().SwitchCloakEffect( !(i % 2 == 0), true);
					break;
				}
			}

			if (m_fInvicibilityCooldownTimer == 0) {
				m_bInvicibilityCooldown = false;
                m_GameManager.GetCharacterController().SetInvincible(false);
				m_GameManager.GetCharacterController().SwitchCloakEffect(false, false);
			}		
		}
		
		if (m_bSloMoCooldown)
		{
			// Raises speed by the real seconds elapsed, capped at 1, so from 0.5 it is back to
			// full speed after 0.5 real seconds.
			float timeDif = (Time.realtimeSinceStartup - (float)m_SloMoPreviousTime);
			Time.timeScale = Mathf.Min(Time.timeScale + (timeDif), 1);

			// The button is only shown again here, after speed is back to 1; DisableBoost skips
			// showing it when slow motion ends.
			if (Time.timeScale == 1.0f)
			{
				m_bSloMoCooldown = false;
				if ( (m_SloMoAvailable > 0) && m_GameManager.IsRunnerMode() && m_GameManager.IsRunnerAlive() )
				{
					m_EasyMenu.ShowButton(cButton.eButton.INGAME_SLOMO, m_SloMoAvailable );
				}
			}
			m_SloMoPreviousTime = Time.realtimeSinceStartup;
		}
	}

	/// <summary>
	/// Shows the slow-motion button if charges remain and gives the revived runner the blinking
	/// invincibility cooldown.
	/// </summary>
	public void ContinueGame()
	{
		if ( m_SloMoAvailable > 0 )
		{
			m_EasyMenu.ShowButton(cButton.eButton.INGAME_SLOMO, m_SloMoAvailable );
		}
		ActivateInvincibilityCooldown();
	}

	/// <summary>
	/// Waits at most one frame while the store sync is pending; it does not loop until the sync
	/// finishes.
	/// </summary>
	public IEnumerator UpdateBoostUpgrades()
	{
		if ( ElneRex.cFatStoreManager.GetInstance().IsWaitingForSoomlaSync() )
		{
			yield return null;
		}
		foreach (cBoost boost in m_BoostMagnet) 
		{
			boost.UpdateBoostUpgradeLevel();
		}
		foreach (cBoost boost in m_BoostJetpack) 
		{
			boost.UpdateBoostUpgradeLevel();
		}
		foreach (cBoost boost in m_BoostSloMo) 
		{
			boost.UpdateBoostUpgradeLevel();
		}
		foreach (cBoost boost in m_BoostCloak) 
		{
			boost.UpdateBoostUpgradeLevel();
		}
		foreach (cBoost boost in m_BoostMultiplier) 
		{
			boost.UpdateBoostUpgradeLevel();
		}
	}
	
	/// <summary>
	/// Does nothing outside runner mode. For slow motion it spends one charge and returns if there
	/// is none.
	/// </summary>
	public void EnableBoost(eBoosts boost)
	{
		if ( m_GameManager.IsRunnerMode() )
		{
			if ( boost == eBoosts.BOOST_SLOMO )
			{
				if ( m_SloMoAvailable <= 0 )
					return;
				
				m_SloMoAvailable--;
			}
			// The button is hidden during any boost; DisableBoost or the slow-motion cooldown in
			// Update shows it again.
			m_EasyMenu.HideButton(cButton.eButton.INGAME_SLOMO, m_SloMoAvailable);
			float boostTimer = 0;
			
			int boostNum = 0;
			int boostLevel = 0;
			
			cBoost activeBoost = IsBoostActive();
			if (activeBoost != null)
			{
                // Passing the new type lets a jetpack-to-cloak or cloak-to-jetpack switch skip the
                // invincibility cooldown, and jetpack after slow motion snap speed back to 1.
                DisableBoost(activeBoost.m_BoostType, boost);
			}
			
			// With nothing unlocked the helper reports level -1, so both values are clamped to 0
			// and slot 0 at level 0 is used.
			if( GetHighestUnlockedBoostOfType(boost, out boostNum, out boostLevel) == null )
			{
				boostLevel = 0;
				boostNum = 0;
			}
			
			if ( boostNum < 0)
			{
				boostNum = 0;
			}
			if (boostLevel < 0)
			{
				boostLevel = 0;
			}
			
			// A spawn override replaces the requested type and level and always uses slot 0.
			if (cTweakables.m_BoostSpawned != eBoosts.BOOST_COUNT)
			{
				boost = cTweakables.m_BoostSpawned;
				boostNum = 0;
				boostLevel = cTweakables.m_BoostLevel;
			}						
			
			switch (boost)
			{
			case eBoosts.BOOST_MAGNET:
				m_EasyMenu.ShowBar(cIngameProgressBar.eProgressBar.MAGNET);
				// The base duration comes from the boost's m_fTime, indexed by upgrade level.
				boostTimer = m_BoostMagnet[boostNum].m_fTime[boostLevel];
				m_ActiveBoost = m_BoostMagnet[boostNum];

				cSaveDataComponent_Stats.GetInstance().IncrementStat( cStatsEnum.eIntStats.INTSTAT_BOOST_MAGNET_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );

				m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.MAGNET_LOOP, null, true);
				m_GameManager.GetCharacterController().SwitchMagnet(true);
				break;
			case eBoosts.BOOST_JETPACK:
				m_EasyMenu.ShowBar(cIngameProgressBar.eProgressBar.JETPACK);
				boostTimer = m_BoostJetpack[boostNum].m_fTime[boostLevel];
				m_ActiveBoost = m_BoostJetpack[boostNum];
                m_GameManager.GetCharacterController().SetInvincible(true);
                // Stops any cooldown blink; the jetpack's own invincibility replaces it.
                if (m_bInvicibilityCooldown)
				{
                    m_GameManager.GetCharacterController().SwitchCloakEffect(false, false);
				}

				cSaveDataComponent_Stats.GetInstance().IncrementStat( cStatsEnum.eIntStats.INTSTAT_BOOST_JETPACKS_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );

				m_GameManager.GetCharacterController().SwitchJetpackMagnet(true);
				break;
			case eBoosts.BOOST_CLOAK:
				m_EasyMenu.ShowBar(cIngameProgressBar.eProgressBar.CLOAK);
				boostTimer = m_BoostCloak[boostNum].m_fTime[boostLevel];
				m_ActiveBoost = m_BoostCloak[boostNum];
				m_GameManager.GetCharacterController().SetInvincible(true);

				cSaveDataComponent_Stats.GetInstance().IncrementStat( cStatsEnum.eIntStats.INTSTAT_BOOST_CLOAK_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );
				break;
			case eBoosts.BOOST_SLOMO:
				m_SloMoPreviousTime = Time.realtimeSinceStartup;
				boostTimer = m_BoostSloMo[boostNum].m_fTime[boostLevel];
				m_ActiveBoost = m_BoostSloMo[boostNum];

				cSaveDataComponent_Stats.GetInstance().IncrementStat( cStatsEnum.eIntStats.INTSTAT_BOOST_SLOMO_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );

				m_EasyMenu.ShowBar(cIngameProgressBar.eProgressBar.SLOMO);
				m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.SLOW_MO_TRANSITION, null, true);
				m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.SLO_MO_LOOP, 0.25f, true); 
				break;
			case eBoosts.BOOST_MULTIPLIER:
				m_EasyMenu.ShowBar(cIngameProgressBar.eProgressBar.MULTIPLIER_GADGET);
				boostTimer = m_BoostMultiplier[boostNum].m_fTime[boostLevel];
				m_ActiveBoost = m_BoostMultiplier[boostNum];

				cSaveDataComponent_Stats.GetInstance().IncrementStat( cStatsEnum.eIntStats.INTSTAT_BOOST_MULTIPLIER_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );

				// Runs after m_ActiveBoost is set to the multiplier; DisableBoost runs it again
				// after clearing m_ActiveBoost.
				m_GameManager.UpdateScoreMultiplier();
				cInGameMultiplierDisplay.GetInstance().MultiplierActivated();
				break;
			}
			
			m_GameManager.GadgetUsedStats();
			
			m_ActiveBoost.gameObject.SetActive(true);
			// The boost is parented to the gadget attach point chosen for this type and slot, and
			// its local offset and scale come from the runner's per-type arrays.
			m_ActiveBoost.transform.parent = m_GameManager.GetCharacterController().AttachGadget(boost, boostNum);
			m_ActiveBoost.transform.localPosition = m_GameManager.GetCharacterController().m_cRunnerScript.m_GadgetOffset[(int)boost];
			m_ActiveBoost.transform.localEulerAngles = Vector3.zero;
			m_ActiveBoost.transform.localScale = m_GameManager.GetCharacterController().m_cRunnerScript.m_GadgetScale[(int)boost];

			// Perk bonus time is added after the base duration; max and current start equal so the
			// bar begins full.
			boostTimer += cCharacterPerkManager.GetInstance().GetGadgetExtraTime( m_ActiveBoost.m_BoostType );

			m_ActiveBoost.m_fMaxTimer = boostTimer;
			m_ActiveBoost.m_fCurrentTimer = boostTimer;
			
			m_ActiveBoost.EnableBoost(true, true);

			// Cloak and jetpack keep invincibility on themselves; any other boost ends the cooldown
			// and removes invincibility the cooldown granted.
			if (m_bInvicibilityCooldown == true && boost != eBoosts.BOOST_CLOAK && boost != eBoosts.BOOST_JETPACK)
			{
				m_GameManager.GetCharacterController().SetInvincible(false);
				m_GameManager.GetCharacterController().SwitchCloakEffect(false, false);
			}
			// Cleared for every type; cloak and jetpack already set invincibility themselves
			// above.
			m_bInvicibilityCooldown = false;
		}
	}
	
	/// <summary>
	/// Only slow motion is stored as a charge; other types do nothing here.
	/// </summary>
	public void PickupBoost( eBoosts boost )
	{
		if ( boost == eBoosts.BOOST_SLOMO )
		{
			if ( m_SloMoAvailable <= 0 && IsBoostActive(cBoostsManager.eBoosts.BOOST_SLOMO) == null ) 
			{
				// Reveals the button on the first charge, but not while slow motion is running,
				// since the button stays hidden until it ends.
				m_EasyMenu.ShowButton(cButton.eButton.INGAME_SLOMO, null);
			}
			m_SloMoAvailable++;
			m_EasyMenu.UpdatedText_Value(cButton.eButton.INGAME_SLOMO, m_SloMoAvailable);
		}
	}

	/*
	 * Is the named boost active
	 * 
	 * Return cBoost - The named boost, null if not active or in the case of BOOST_COUNT the currently active boost
	 */
	public cBoost IsBoostActive( eBoosts boost = eBoosts.BOOST_COUNT )
	{
		if ( boost != eBoosts.BOOST_COUNT )
		{
			if ( m_ActiveBoost != null && boost == m_ActiveBoost.m_BoostType )
			{
				return m_ActiveBoost;
			}
			return null;
		}
		return m_ActiveBoost;
	}

	/// <summary>
	/// Cleanup follows m_ActiveBoost's type, not the boost argument, and m_ActiveBoost must not be
	/// null. boost decides the button and multiplier refresh at the end; newBoostEquipped is the
	/// type replacing it, or BOOST_COUNT when none.
	/// </summary>
	public void DisableBoost(eBoosts boost, eBoosts newBoostEquipped = eBoosts.BOOST_COUNT )
	{
		if ( m_ActiveBoost.m_BoostType == eBoosts.BOOST_JETPACK )
		{
			m_GameManager.GetCharacterController().SwitchJetpackMagnet(false);
			m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.JETPACK);			
			m_GameManager.GetAnimationController().SwitchJetpack(false);
			if ( newBoostEquipped != eBoosts.BOOST_CLOAK )
				ActivateInvincibilityCooldown();
			// Runs after the jetpack is turned off and the cooldown decided.
			m_GameManager.GetCharacterController().MakeAutoMove();
		}
        else if (m_ActiveBoost.m_BoostType == eBoosts.BOOST_CLOAK)
		{
			m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.CLOAK);
            if (newBoostEquipped != eBoosts.BOOST_JETPACK)
                ActivateInvincibilityCooldown();
            m_GameManager.GetCharacterController().SwitchCloakEffect(false, false);
		}
		else if (m_ActiveBoost.m_BoostType == eBoosts.BOOST_SLOMO)
		{
			m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.SLOMO);
			m_GameManager.GetCharacterController().SwitchJetpackMagnet(false);
			// Normally Update eases speed back and shows the button; when a jetpack replaces it,
			// speed snaps to 1 at once.
			if ( newBoostEquipped != eBoosts.BOOST_JETPACK )
			{
				m_bSloMoCooldown = true;
				m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.SLOW_MO_TRANSIITON_OUT, null, true); 
				m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.SLO_MO_LOOP, true);

			}
			else
			{
				Time.timeScale = 1;
			}
		}
		else if (m_ActiveBoost.m_BoostType == eBoosts.BOOST_MAGNET)
		{
			m_GameManager.GetCharacterController().SwitchMagnet(false);
			m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.MAGNET);
			m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.MAGNET_LOOP, false);
		}
		else if (m_ActiveBoost.m_BoostType == eBoosts.BOOST_MULTIPLIER)
		{
			m_EasyMenu.HideBar(cIngameProgressBar.eProgressBar.MULTIPLIER_GADGET);
			cInGameMultiplierDisplay.GetInstance().MultiplierDeactivated();
		}

		// Returns the boost to this manager's transform so it no longer follows the character.
		m_ActiveBoost.transform.parent = transform;
		m_ActiveBoost.EnableBoost(false, true);

		m_ActiveBoost = null;

		// Skipped for slow motion because the button reappears only once Update's slow-motion
		// cooldown brings speed back to 1.
		if ( m_SloMoAvailable > 0 && boost != eBoosts.BOOST_SLOMO )
		{
			m_EasyMenu.ShowButton(cButton.eButton.INGAME_SLOMO, m_SloMoAvailable );
		}
		if (boost == eBoosts.BOOST_MULTIPLIER)
		{
			m_GameManager.UpdateScoreMultiplier();
		}
	}

	/// <summary>
	/// Sets invincibility and a full-length timer; calling it during a cooldown starts the blinking
	/// over from the beginning.
	/// </summary>
	public void ActivateInvincibilityCooldown()
	{
        m_GameManager.GetCharacterController().SetInvincible(true);
		m_fInvicibilityCooldownTimer = 0;
		m_bInvicibilityCooldown = true;
		m_fInvicibilityCooldownTimer = m_BoostAfterUseInvincibilityTime;
	}
	
	/// <summary>
	/// Returns the last unlocked variant for the type, with its slot and upgrade level. For
	/// BOOST_COUNT, BOOST_DRONE or nothing unlocked it returns null, slot 0 and level -1.
	/// </summary>
	public cBoost GetHighestUnlockedBoostOfType(eBoosts boostType, out int boostNum, out int upgradeLevel)
	{
		upgradeLevel = -1;
		cBoost state = null;
		boostNum = 0;
		switch (boostType)
		{
		case eBoosts.BOOST_MAGNET:GetBoostUnlockState(m_BoostMagnet, out state, out boostNum, out upgradeLevel); break;
		case eBoosts.BOOST_JETPACK:GetBoostUnlockState(m_BoostJetpack, out state, out boostNum, out upgradeLevel); break;
		case eBoosts.BOOST_SLOMO:GetBoostUnlockState(m_BoostSloMo, out state, out boostNum, out upgradeLevel); break;
		case eBoosts.BOOST_CLOAK:GetBoostUnlockState(m_BoostCloak, out state, out boostNum, out upgradeLevel); break;
		case eBoosts.BOOST_MULTIPLIER:GetBoostUnlockState(m_BoostMultiplier, out state, out boostNum, out upgradeLevel); break;
		}
		return state;
	}

	void GetBoostUnlockState( cBoost[] boostArray, out cBoost highestBoost, out int boostNum, out int upgradeLevel)
	{
        upgradeLevel = -1;
		highestBoost = null;
		boostNum = 0;
		int boostCount = 0;
		// Later entries overwrite earlier ones, so the highest-index unlocked boost wins.
		foreach ( cBoost boost in boostArray ) 
		{
			if ( boost.IsBoostUnlocked() )
			{
                highestBoost = boost;
				upgradeLevel = boost.GetBoostUpgradeLevel();
				boostNum = boostCount;
			}
			boostCount++;
		}
	}

	/// <summary>
	/// Returns null when no child boost has that store name; the ref string is only read.
	/// </summary>
	public cBoost GetBoostGameObjectWithStoreName( ref string storeName )
	{
		if (m_BoostStoreNames.ContainsKey(storeName))
		{
			return m_BoostStoreNames[storeName];
		}
		return null;
	}

	/// <summary>
	/// Moves each active pickup back by offset; inactive pickups are skipped.
	/// </summary>
	public void ResetWorldPosition(Vector3 offset)
	{
		for ( int i = 0; i < m_Pickups.Length; i++ )
		{
			if ( m_Pickups[i].gameObject.activeSelf )
			{
				m_Pickups[i].transform.position -= offset;
			}
		}
	}

	/// <summary>
	/// Both parameters are ignored; the first shader in m_CloakShaders is always returned.
	/// </summary>
	public Shader GetCloakShader( int boostNumber = -1, bool bDefaultShader = false )
	{
		return m_CloakShaders[0];
	}

	/// <summary>
	/// Disables and hides each boost that is not marked placed; placed boosts are left as they are.
	/// </summary>
	public void OnRunStart()
	{
		for (int i = 0; i < (int)eMagnet.COUNT; i++) 
		{
			if ( !m_BoostMagnet[i].m_bBoostPlaced )
			{
				m_BoostMagnet[i].EnableBoost(false, true);
				m_BoostMagnet[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < (int)eJetpack.COUNT; i++) 
		{
			if ( !m_BoostJetpack[i].m_bBoostPlaced )
			{
				m_BoostJetpack[i].EnableBoost(false, true);
				m_BoostJetpack[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < (int)eSloMo.COUNT; i++) 
		{
			if ( !m_BoostSloMo[i].m_bBoostPlaced )
			{
				m_BoostSloMo[i].EnableBoost(false, true);
				m_BoostSloMo[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < (int)eCloak.COUNT; i++) 
		{
			if ( !m_BoostCloak[i].m_bBoostPlaced )
			{
				m_BoostCloak[i].EnableBoost(false, true);
				m_BoostCloak[i].gameObject.SetActive(false);
			}
		}
		for (int i = 0; i < (int)eMultiplier.COUNT; i++) 
		{
			if ( !m_BoostMultiplier[i].m_bBoostPlaced )
			{
				m_BoostMultiplier[i].EnableBoost(false, true);
				m_BoostMultiplier[i].gameObject.SetActive(false);
			}
		}
	}
}
