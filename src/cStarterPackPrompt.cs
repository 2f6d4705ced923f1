/*
 * Decides when to open the starter pack popup. One PlayerPrefs value counts shop visits, and
 * another stores the runs-started stat at the last prompt. Either one can open the popup while the
 * deal is loaded and still valid in the deals manager. Both need store sync finished, and both are
 * skipped in the intro run and runner mode.
 */
using UnityEngine;
using Soomla;
using Soomla.Store;

using ElneRex;

[RequireComponent (typeof(cDealsManager))]
public class cStarterPackPrompt : MonoBehaviour
{
	public string m_PackSoomlaId = "Deal_Starter_Pack";
	public string m_PopupName = "popup_StarterDeal";

	[Tooltip("If you enter the shop this many times, the starter pack will be shown")]
	public int m_TriggerAfterShopEntry = 3;

	public int m_TriggerAfterRuns = 5;

	private const string m_TimesEnteredShopKey = "starterpack_times_in_shop";
	private const string m_TimesRunKey = "starterpack_times_run";
	
	//Singleton
	private static cStarterPackPrompt m_Instance = null;
	void Awake()
	{
		if(m_Instance == null) 
		{
			m_Instance = this;
			DontDestroyOnLoad(gameObject);
		} 
		else 
		{
			DestroyImmediate(gameObject);
		}
	}
	public static cStarterPackPrompt GetInstance()
	{
		if(m_Instance != null)
		{
			return m_Instance;
		}
		return m_Instance;
	}

	void Start()
	{
		if(PlayerPrefs.HasKey(m_TimesEnteredShopKey) == false)
		{
			PlayerPrefs.SetInt(m_TimesEnteredShopKey, 0);
		}

		if(PlayerPrefs.HasKey(m_TimesRunKey) == false)
		{
			// Seeding this key with the current stat means runs played before it existed don't
			// count toward the first prompt.
			PlayerPrefs.SetInt(m_TimesRunKey, cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_STARTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME));
		}
	}

	public bool IsStarterPackAvailable()
	{
		if (cFatStoreManager.GetInstance() == null)
		{
			return false;
		}
		
		if (cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
		{
			return false;
		}

		if (cDealsManager.GetInstance() == null)
		{
			return false;
		}
		
		// Returns null when the pack id is not among the deals loaded in cDealsManager's Start, so
		// the pack reads as unavailable until then.
		if (cDealsManager.GetInstance().GetDealItem(m_PackSoomlaId) == null)
		{
			return false;
		}

		if (cDealsManager.GetInstance().GetDealItem(m_PackSoomlaId).IsDealValid() == false)
		{
			return false;
		}

		return true;
	}

	public void HasEnteredShop()
	{
		if(IsStarterPackAvailable() == false)
		{
			return;
		}

		int timesInShop = PlayerPrefs.GetInt(m_TimesEnteredShopKey);
		// With a trigger of 3, a stored 2 becomes 3, the popup opens and 0 is saved. If a gate
		// returns early, the save is skipped, so 2 stays and the next visit tries again.
		timesInShop++;
		if(timesInShop >= m_TriggerAfterShopEntry)
		{
			if(cPopupManager.GetInstance().AreAnyPopupsActive() == true)
			{
				return;
			}

			if(cPopupManager.GetInstance().AreAnyPopupsInQueue() == true)
			{
				return;
			}

			if (cGameManager.GetInstance().IsIntroRunStarted() == true)
			{
				return;		//Popup pops up on the first run - no thanks
			}

			if (cGameManager.GetInstance().IsRunnerMode() == true)
			{
				return;		//Popup pops up on the first run - no thanks
			}
			
			cPopupManager.GetInstance().OpenPopup(m_PopupName);
			timesInShop = 0;
		}
		PlayerPrefs.SetInt(m_TimesEnteredShopKey, timesInShop);

	}

	public void HasEnteredMainMenu()
	{
		if(IsStarterPackAvailable() == false)
		{
			return;
		}

		if(cSaveDataComponent_Player.GetInstance() == null)
		{
			return;
		}

		if(cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL) == false)
		{
			return;		//Only for players who have played the tutorial
		}
		
		int lastRun = PlayerPrefs.GetInt(m_TimesRunKey);
		int runsNow = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_RUNS_STARTED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
		// With a baseline of 10, 15 runs now and a trigger of 5, the difference is 5, so the popup
		// opens and the baseline moves to 15. When a gate blocks it, the baseline is kept.
		int runDifference = runsNow - lastRun;
		if(runDifference >= m_TriggerAfterRuns)
		{
			if (cGameManager.GetInstance().IsIntroRunStarted() == true)
			{
				return;		//Popup pops up on the first run - no thanks
			}

			if (cGameManager.GetInstance().IsRunnerMode() == true)
			{
				return;		//Popup pops up on the first run - no thanks
			}
			
			cPopupManager.GetInstance().OpenPopup(m_PopupName);
			PlayerPrefs.SetInt(m_TimesRunKey, runsNow);
		}
	}
}
