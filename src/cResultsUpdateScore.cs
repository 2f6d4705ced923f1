using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Submits the run's score, shows the high score popup after a delay, then the follow up popups,
/// and keeps the buttons disabled until all of that has finished.
/// </summary>
public class cResultsUpdateScore : MonoBehaviour {

	[Tooltip("You can attach UpdateScore to an event, or you can tick this box to have the score update when this component is enabled")]
	public bool m_RunOnEnable=true;
	public float m_TimeTillHighscorePopupShown = 1.5f;
	public string m_LeaderboardName="Main";

	private bool m_ScoreUpdated = false;
	private float m_Timer = 0.0f;
	private bool m_NeedToShowHighscorePopup=false;
	private bool m_JustProcessPopupsEtc=false;
	private cShareAction m_ShareAction;

	public Button m_HomeButton;
	public Button m_RetryButton;
	public Button m_ShopButton;

	public UnityEvent m_AfterHighscoreShown;

	public bool m_ReturningFromPause = false;
	private float m_PauseTimer = 0.0f;

	void OnEnable()
	{
		// Start with all buttons disabled. This is to disable time spent on the results screen
		EnableButtons(false);
		
		// The flags are reset on every enable because the same results screen is reused from one
		// run to the next.
		m_NeedToShowHighscorePopup=false;
		m_JustProcessPopupsEtc=false;
		m_Timer=0.0f;
		m_ScoreUpdated=false;
		if(m_RunOnEnable)
		{
			UpdateScore();
		}
	}

	/// <summary>
	/// On resume the buttons stay locked for 2 seconds and are released only when no popup is still
	/// pending.
	/// </summary>
	void OnApplicationPause( bool pauseStatus)
	{
		// If we are resuming from a pause, then have a small delay before re-enabling buttons
		// This is to avoid players getting stuck from back processing oddities
		if( !pauseStatus )
		{
			m_ReturningFromPause = true;
			m_PauseTimer = 0.0f;
			EnableButtons(false);
		}
	}

	public void UpdateScore()
	{ 
		// m_ScoreUpdated becomes true only when the score is above 0, so a zero score can be
		// processed again if UpdateScore is called a second time.
		if(cGameManager.GetInstance()!=null && (ZendeNor.cSocialPlayerManager.GetInstance() != null) && !m_ScoreUpdated)
		{
			int score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);

			// Attempt to find the share pop up
			if(m_ShareAction==null)
			{
				m_ShareAction = GetComponentInChildren<cShareAction>();
			}

			// We can not add a score of 0
			if(score>0)
			{
				int highscore = ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore(m_LeaderboardName);
				// A first score when the stored high score is 0 does not count as beating it, so
				// the mission event and popup are skipped.
				if(score>highscore && highscore>0)
				{
					cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_BEAT_HIGHSCORE);
					 // Show the highscore popup after a second or two to give the coins etc chance to be on screen as well
					m_NeedToShowHighscorePopup=true;
				}
				// The leaderboard is updated after the comparison, so the comparison is against
				// the previous high score.
				ZendeNor.cSocialPlayerManager.GetInstance().UpdateMyScore(score, m_LeaderboardName);

				// Prevent processing scores twice
				m_ScoreUpdated=true;
			}
			//Feed the new score to the share popup , regardless of score or highscore
			// So they have the chance to share if they want to.
			if(m_ShareAction!=null)
			{
				m_ShareAction.SetScoreShareDetails(m_NeedToShowHighscorePopup,score);
			}	
		}
		// Runs even when the score is not submitted, so the buttons are still enabled after the
		// delay.
		if(!m_NeedToShowHighscorePopup)
		{
			m_JustProcessPopupsEtc=true;
		}
	}
	
	void Update()
	{
		// If we have a highscore, then update popup highscore and show it if were greater that HS
		if(m_NeedToShowHighscorePopup)
		{
			if(m_Timer>=m_TimeTillHighscorePopupShown)
			{
				if(cUnlockedItemManager.GetInstance()!=null) 
				{
					// The high score is read back after UpdateMyScore, and the formatting adds
					// thousands separators, e.g. 12345 becomes "12,345".
					string score = (ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore(m_LeaderboardName).ToString("#,##0"));
					cUnlockedItemManager.GetInstance().ShowRewardPopup(cUnlockedItemManager.eUnlockRewardType.HIGHSCORE,score);

				}
				
				m_NeedToShowHighscorePopup=false;
				m_AfterHighscoreShown.Invoke();
				// Both branches share m_Timer, and whichever one is active calls AfterUpdateAction
				// exactly once.
				AfterUpdateAction();
			}
			else
			{
				m_Timer+=Time.deltaTime;
			}
		}
		if(m_JustProcessPopupsEtc)
		{
			if(m_Timer>=m_TimeTillHighscorePopupShown)
			{
				m_JustProcessPopupsEtc=false;
				AfterUpdateAction();
			}
			else
			{
				m_Timer+=Time.deltaTime;
			}
		}

		// Logic to re-enable buttons correct 2 seconds after re-entering from pause
		if(m_ReturningFromPause)
		{
			m_PauseTimer += Time.deltaTime;
			// No input for two seconds after resume
			if(m_PauseTimer<2.0f)
			{
				EnableButtons(false);
			}
			// This is to signal buttons are free to be re-enabled if we are not either popup or highscore
			else if(!m_JustProcessPopupsEtc && !m_NeedToShowHighscorePopup)
			{
				EnableButtons(true);
				m_ReturningFromPause=false;
			}
		}
	}
	
	/// <summary>
	/// Called after the score has been updated in the hi-score popup. Makes sure that we only show ONE popup at a time when our
	/// delays are up.
	/// </summary>
	void AfterUpdateAction()
	{
		// Called once per results pass from Update; it counts a run for the rate and reminder
		// rules, then offers each popup.
		cMysteryBoxManager.GetInstance().ProcessDelayedMysteryBoxes(false, 0.5f);

		if(cRateMeManager.GetInstance()!=null)
		{
			((cRateMeRules_Dash)(cRateMeManager.GetInstance().GetRateMeRules())).IncrementRuns();
			((cRateMeRules_Dash)(cRateMeManager.GetInstance().GetRateMeRules())).AddNewScore();
			cRateMeManager.GetInstance().ShowRateMePopup();
		}
		if(cLocalNotificationManager.GetInstance()!=null)
		{
			((cLocalNotificationManagerRules_Dash)(cLocalNotificationManager.GetInstance().GetLocalNotificationRules())).IncrementRuns();
			((cLocalNotificationManagerRules_Dash)(cLocalNotificationManager.GetInstance().GetLocalNotificationRules())).AddNewScore();
			cLocalNotificationManager.GetInstance().ShowLocalNotificationRequestPopup();
		}

		if(cSuggestedPurchaseManager.GetInstance() != null)
		{
			cSuggestedPurchaseManager.GetInstance().ShowSuggestedPopup();
		}

		// We are done processing, let the home, shop and retry buttons be enabled
		EnableButtons(true);
	}

	private void EnableButtons(bool enable)
	{
		if(m_HomeButton != null)
		{
			m_HomeButton.interactable = enable;
		}
		if(m_RetryButton != null)
		{
			m_RetryButton.interactable = enable;
		}
		if(m_ShopButton != null)
		{
			m_ShopButton.interactable = enable;
		}
          
	}

}
