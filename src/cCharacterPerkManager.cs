/*
 * Maps the selected runner to a single active perk and answers gameplay queries about it. SetPerk
 * picks the perk through SetUpPerk, which overwrites all six perk fields together, so values from
 * the previous runner never survive a switch between matched runners. Query methods read that
 * state. The area variants also read the environment type of the sections manager's main section
 * at call time, so their answer can change as the run moves between environments.
 * SetPerkScoreMultiplier and SetPerkDiamondMultiplier push the result into player save data and
 * then ask the game manager to refresh its totals, and one instance is kept alive across scene
 * loads.
 */
using UnityEngine;

public class cCharacterPerkManager : MonoBehaviour 
{	
	/// <summary>
	/// Only one perk is active at a time; the _AREA variants apply only while the main section's
	/// environment matches m_Environment.
	/// </summary>
	enum ePerkType
	{
		PERK_TYPE_NONE,
		PERK_TYPE_SCORE_MULTIPLIER,
		PERK_TYPE_SCORE_MULTIPLIER_AREA,
		PERK_TYPE_GADGET_LAST_LONGER,
		PERK_TYPE_GADGETS_LAST_LONGER_AREA,
		PERK_TYPE_JETPACK_IMPROVED,
		PERK_TYPE_FIRST_CONTINUE_FREE,
		PERK_TYPE_CRATES_DOUBLE_SCORE,
		PERK_TYPE_CRATES_SMASH,
		PERK_TYPE_CRATES_SMASH_AREA,
		PERK_TYPE_GADGET_IMPROVED_ODDS,
		PERK_TYPE_DIAMOND_MULTIPLIER,
		PERK_TYPE_DIAMOND_MULTIPLIER_AREA,
	};

	private ePerkType m_CurrentPerk = ePerkType.PERK_TYPE_NONE;
	/// <summary>
	/// Extra score multiplier written to save data; 0 means no bonus, while the diamond multiplier
	/// below uses 1 as its neutral value.
	/// </summary>
	private int m_iScoreMultiplier = 0;
	private int m_iDiamondMulitplier = 1;
	private float m_fGadgetTime = 0.0f;
	/// <summary>
	/// Boost that the per-boost perks apply to; only the GADGET_LAST_LONGER and
	/// GADGET_IMPROVED_ODDS checks compare against it.
	/// </summary>
	private cBoostsManager.eBoosts m_Boost = cBoostsManager.eBoosts.BOOST_CLOAK;
	private cSectionsManager.eEnvironment m_Environment = cSectionsManager.eEnvironment.NOT_SET;

	/// <summary>
	/// Singleton reference, set by the first Awake and returned by GetInstance; null until then.
	/// </summary>
	static private cCharacterPerkManager m_sInstance = null;

	void Awake()
	{
		// The first instance becomes the singleton and persists across scene loads; any later copy
		// destroys its whole GameObject at once, so only one set of perk state exists.
		if (m_sInstance == null)
		{
			// Loading progress is reported only when a cGameInit instance is present.
			if (cGameInit.m_Instance)
				cGameInit.m_Instance.UpdateLoadingProgress(2f);

			DontDestroyOnLoad( gameObject );
			m_sInstance = this;
		}
		else
		{	
			DestroyImmediate( gameObject );
		}
	}

	// Use this for initialization
	void Start () 
	{
		if (cGameInit.m_Instance)
			cGameInit.m_Instance.UpdateLoadingProgress(4f);
	}
	
	static public cCharacterPerkManager GetInstance()
	{
		return m_sInstance;
	}


	/// <summary>
	/// Every field is assigned, so omitted arguments reset to their defaults rather than keeping
	/// old values; boostType defaults to BOOST_JETPACK, while the field starts as BOOST_CLOAK.
	/// </summary>
	private void SetUpPerk(ePerkType perkType, cSectionsManager.eEnvironment environment = cSectionsManager.eEnvironment.NOT_SET, int scoreMultiplier = 0, int diamondMultiplier = 1, float gadgetTime = 0.0f, cBoostsManager.eBoosts boostType = cBoostsManager.eBoosts.BOOST_JETPACK)
	{
		m_CurrentPerk = perkType;
		m_Environment = environment;
		m_iScoreMultiplier = scoreMultiplier;
		m_iDiamondMulitplier = diamondMultiplier;
		m_fGadgetTime = gadgetTime;
		m_Boost = boostType;
	}

	public void SetPerk(cCharacterManager.eRunner runner)
	{
		// A runner with no case here leaves the previous perk unchanged, since there is no default
		// branch.
		switch(runner)
		{
			//Agent - No Perk
			case cCharacterManager.eRunner.AgentDash:
				SetUpPerk(ePerkType.PERK_TYPE_NONE);
				break;
			//Agent_Groovy - Cloak lasts 5 seconds longer
			case cCharacterManager.eRunner.AgentDash_Groovy:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 5.0f, cBoostsManager.eBoosts.BOOST_CLOAK);
				break;
			//Agent_Tuxedo - Score multiplier to +5 whilst in snowy environments
			case cCharacterManager.eRunner.AgentDash_Tuxedo:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER_AREA, cSectionsManager.eEnvironment.SNOW, 5);
				break;
			//Agent_Tacticalturtleneck - Gadgets last 5 secs longer in the snowy environments
			case cCharacterManager.eRunner.AgentDash_Tacticalturtleneck:
				SetUpPerk(ePerkType.PERK_TYPE_GADGETS_LAST_LONGER_AREA, cSectionsManager.eEnvironment.SNOW, 0, 1, 5.0f);
				break;
			//Joanna - Score multiplier +1
			case cCharacterManager.eRunner.JoannaGoodtug:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER, cSectionsManager.eEnvironment.NOT_SET, 1);
				break;
			
			//Joanna_Flying - Score multiplier +5 whilst in the jungle
			case cCharacterManager.eRunner.JoannaGoodtug_flying:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER_AREA, cSectionsManager.eEnvironment.JUNGLE, 5);
				break;
			//Joanna_Catsuit - Jetpack lasts 5 seconds longer
			case cCharacterManager.eRunner.JoannaGoodtug_catsuit:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 5.0f, cBoostsManager.eBoosts.BOOST_JETPACK);
				break;
			//Joanna_Groovy -  Gadgets last 5 secs longer whilst in the small town
			case cCharacterManager.eRunner.JoannaGoodtug_groovy:
				SetUpPerk(ePerkType.PERK_TYPE_GADGETS_LAST_LONGER_AREA, cSectionsManager.eEnvironment.TOWN, 0, 1, 5.0f);
				break;
			//Joanna_Swimsuit - 2x diamonds in the jungle
			case cCharacterManager.eRunner.JoannaGoodtug_swimsuit:			
			// Both swimsuit runners share the same jungle diamond perk.
			case cCharacterManager.eRunner.AgentDash_Swimsuit:	
				SetUpPerk(ePerkType.PERK_TYPE_DIAMOND_MULTIPLIER_AREA, cSectionsManager.eEnvironment.JUNGLE, 0, 2);
				break;
			//Doctor - Score multiplier +5 whilst in the small town		
			case cCharacterManager.eRunner.DrQuantumFinger:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER_AREA, cSectionsManager.eEnvironment.TOWN, 5);
				break;
			//Viscount - Slomo lasts 5 seconds longer
			case cCharacterManager.eRunner.ViscountVoodoo:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 5.0f, cBoostsManager.eBoosts.BOOST_SLOMO);	
			
				break;
			//Bobajob - Score multiplier +3	
			case cCharacterManager.eRunner.Bobajob:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER, cSectionsManager.eEnvironment.NOT_SET, 3);
				break;
			//Bailey - Gadget lasts longer in jungle
			case cCharacterManager.eRunner.JawBone:
				SetUpPerk(ePerkType.PERK_TYPE_GADGETS_LAST_LONGER_AREA, cSectionsManager.eEnvironment.JUNGLE, 0, 1, 5.0f);
				break;
			//The Queen - Score multiplier +5
			case cCharacterManager.eRunner.TheQueen:
				SetUpPerk(ePerkType.PERK_TYPE_SCORE_MULTIPLIER, cSectionsManager.eEnvironment.NOT_SET, 5);
				break;		
			//Dash Jr. - Improved jetpack
			case cCharacterManager.eRunner.DashJr:
				SetUpPerk(ePerkType.PERK_TYPE_JETPACK_IMPROVED);
				break;		
			//Agent Riley - Magnet lasts 5 seconds longer
			case cCharacterManager.eRunner.AgentRiley:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 5.0f, cBoostsManager.eBoosts.BOOST_MAGNET);
				break;	
			//Gold Agent - Get one free continue each run
			case cCharacterManager.eRunner.AgentDash_Gold:
				SetUpPerk(ePerkType.PERK_TYPE_FIRST_CONTINUE_FREE);
				break;
			//Joanna Gold - Gadgets last 5 secs longer
			case cCharacterManager.eRunner.JoannaGoodtug_gold:
				// NOT_SET with the area perk makes GetGadgetExtraTime apply it in every
				// environment and to every boost.
				SetUpPerk(ePerkType.PERK_TYPE_GADGETS_LAST_LONGER_AREA, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 5.0f);
				break;
			//Agent Riley Camo - Cloak lasts 3 seconds longer
			case cCharacterManager.eRunner.AgentRiley_camo:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 3.0f, cBoostsManager.eBoosts.BOOST_CLOAK);
				break;
			//Agent Riley Retro - Jetpack lasts 3 seconds longer	
			case cCharacterManager.eRunner.AgentRiley_retro:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 3.0f, cBoostsManager.eBoosts.BOOST_JETPACK);
				break;
			//Dash Jr Future - Slomo lasts 3 seconds longer		
			case cCharacterManager.eRunner.DashJr_future:
				SetUpPerk(ePerkType.PERK_TYPE_GADGET_LAST_LONGER, cSectionsManager.eEnvironment.NOT_SET, 0, 1, 3.0f, cBoostsManager.eBoosts.BOOST_SLOMO);
				break;
			//Dash Jr Kungfu - Crates give x2 points
			case cCharacterManager.eRunner.DashJr_kungfu:
				SetUpPerk(ePerkType.PERK_TYPE_CRATES_DOUBLE_SCORE);
				break;
			//Dash blocky - Smash through crates	
			case cCharacterManager.eRunner.AgentDash_blocky:
			case cCharacterManager.eRunner.AgentRiley_blocky:
				SetUpPerk(ePerkType.PERK_TYPE_CRATES_SMASH);
				break;
			//Bailey Wrestler - Smash through crates in the small town
			case cCharacterManager.eRunner.JawBone_Wrestler:
				SetUpPerk(ePerkType.PERK_TYPE_CRATES_SMASH_AREA, cSectionsManager.eEnvironment.TOWN);
				break;
			//Bobajob Formal - 2x diamonds in the small town
			case cCharacterManager.eRunner.Bobajob_Formal:
				SetUpPerk(ePerkType.PERK_TYPE_DIAMOND_MULTIPLIER_AREA, cSectionsManager.eEnvironment.TOWN, 0, 2);
				break;
		}
	}

	/// <summary>
	/// Returns seconds to add to a boost's duration, or 0. For AgentDash_Groovy, BOOST_CLOAK
	/// returns 5 and any other boost returns 0. The area perk ignores m_Boost and covers every
	/// boost: for JoannaGoodtug_groovy, any boost gets 5 in TOWN and 0 elsewhere.
	/// </summary>
	public float GetGadgetExtraTime(cBoostsManager.eBoosts boostType)
	{
		if(m_CurrentPerk == ePerkType.PERK_TYPE_GADGET_LAST_LONGER)
		{
			if(m_Boost == boostType)
			{
				return m_fGadgetTime;
			}
		}

		if(m_CurrentPerk == ePerkType.PERK_TYPE_GADGETS_LAST_LONGER_AREA)
		{
		
			// NOT_SET acts as a wildcard only here; the score, diamond and crate area checks
			// compare environments strictly.
			if(cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == m_Environment || m_Environment == cSectionsManager.eEnvironment.NOT_SET)
			{
				return  m_fGadgetTime;
			}
		}
		return 0.0f;
	}

	/// <summary>
	/// Writes the active score bonus to save data, then refreshes the game manager's multiplier.
	/// With AgentDash_Tuxedo, a SNOW main section writes 5 and any other environment writes 0.
	/// Non-score perks write 0, clearing a bonus left from an earlier runner or area. Call this
	/// again after an environment change so area perks follow it.
	/// </summary>
	public void SetPerkScoreMultiplier()
	{
		if(m_CurrentPerk == ePerkType.PERK_TYPE_SCORE_MULTIPLIER)
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetPerkScoreMultiplier(m_iScoreMultiplier);
		}
		else if(m_CurrentPerk == ePerkType.PERK_TYPE_SCORE_MULTIPLIER_AREA)
		{
			if(cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == m_Environment)
			{
				cSaveDataComponent_Player.GetInstance().GetSaveData().SetPerkScoreMultiplier(m_iScoreMultiplier);
			}
			else
			{
				cSaveDataComponent_Player.GetInstance().GetSaveData().SetPerkScoreMultiplier(0.0f);
			}
		}
		else
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetPerkScoreMultiplier(0.0f);
		}

		// The refresh is skipped when no game manager exists, though the save data value has
		// already been written.
		if (cGameManager.GetInstance())
		{
			cGameManager.GetInstance().UpdateScoreMultiplier();
		}	
	}

	/// <summary>
	/// Same pattern as SetPerkScoreMultiplier, with 1 as the neutral value: Bobajob_Formal writes 2
	/// in TOWN and 1 elsewhere.
	/// </summary>
	public void SetPerkDiamondMultiplier()
	{
		if(m_CurrentPerk == ePerkType.PERK_TYPE_DIAMOND_MULTIPLIER)
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryDiamondMultiplier(m_iDiamondMulitplier);
		}
		else if(m_CurrentPerk == ePerkType.PERK_TYPE_DIAMOND_MULTIPLIER_AREA)
		{
			if(cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == m_Environment)
			{
				cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryDiamondMultiplier(m_iDiamondMulitplier);
			}
			else
			{
				cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryDiamondMultiplier(1);
			}
		}
		else
		{
			cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryDiamondMultiplier(1);
		}
		
		if (cGameManager.GetInstance())
		{
			cGameManager.GetInstance().UpdateDiamondMultiplier();
		}
			
	}

	/// <summary>
	/// These flag queries depend only on the current perk, not on the environment.
	/// </summary>
	public bool ShouldJetpackBeImproved()
	{
		return m_CurrentPerk == ePerkType.PERK_TYPE_JETPACK_IMPROVED;
	}

	public bool ShouldGiveFirstFreeContinue()
	{
		return m_CurrentPerk == ePerkType.PERK_TYPE_FIRST_CONTINUE_FREE;
	}

	public bool ShouldCrateScoreBeDoubled()
	{
		return m_CurrentPerk == ePerkType.PERK_TYPE_CRATES_DOUBLE_SCORE;
	}

	/// <summary>
	/// True for CRATES_SMASH anywhere, or for CRATES_SMASH_AREA while the main section matches, so
	/// JawBone_Wrestler smashes only in TOWN. The &amp;&amp; short-circuits, so the sections
	/// manager is read only for the area perk.
	/// </summary>
	public bool ShouldCrateSmash()
	{
		if(m_CurrentPerk == ePerkType.PERK_TYPE_CRATES_SMASH)
		{
			return true;
		}
		else if(m_CurrentPerk == ePerkType.PERK_TYPE_CRATES_SMASH_AREA
			&& cGameManager.GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType == m_Environment)
		{
			return true;
		}

		return false;
	}

	
	/// <summary>
	/// True only when the improved-odds perk is active and its stored boost equals the one asked
	/// about.
	/// </summary>
	public bool ShouldImproveGadgetOdds(cBoostsManager.eBoosts boost)
	{
		if(m_CurrentPerk == ePerkType.PERK_TYPE_GADGET_IMPROVED_ODDS)
		{
			if(m_Boost == boost)
			{
				return true;
			}
		}
		
		return false;
	}
}
