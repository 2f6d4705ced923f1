using UnityEngine;
using System.Collections.Generic;

public class cRateMeRules_Dash : cRateMeRules
{
	// Saved values
	const string m_RunsMadeSinceInstallOrUpateKey = "RateMeRulesGamesPlayed";
	const string m_AverageScoresKey = "RateMeRulesAverageScore";
	
	// Configurable rule values
	// This is after any popup appears, will hide for this amount of time unless popup is forced
	[TooltipAttribute("The time between rate me requests in seconds. 86400 is 24 hours")]
	public int m_TimeBetwenRequests = 24*60*60;
	
	// Force a popup to appear when y popups have run since install or version upgraded
	[TooltipAttribute("Number of runs before we start trying to show any popup")]
	public int m_NumRunsBeforeFirstRequestAttempt = 3;
	
	// If players have not been asked, then force popup to show after this amount of runs
	[TooltipAttribute("If you've not seen the popup before this many runs, just force it to show anyway")]
	public int m_ForcePromptAfterRunNo = 6;
	
	// If players score very highly, then consider this to be a good time to ask them to rate
	public float m_ShowIfScoreIsBetterThanAverageByPercentage = 40f;
	
	// Runtime values
	List<int> m_AverageScores = new List<int>();
	
	/// <summary>
	/// Creates both saved keys on first run so later reads find a value; otherwise the saved scores
	/// are loaded into the list.
	/// </summary>
	public override void SetupRules()
	{
		// Get total run value
		if(PlayerPrefs.HasKey(m_RunsMadeSinceInstallOrUpateKey))
		{
			// Existing run count is kept
		}
		else
		{
			PlayerPrefs.SetInt(m_RunsMadeSinceInstallOrUpateKey, 0);
		}			
		
		// Get total run value
		if(PlayerPrefs.HasKey(m_AverageScoresKey))
		{
			DeserialiseAverageScores();
		}
		else
		{
			PlayerPrefs.SetString(m_AverageScoresKey, string.Empty);
			m_AverageScores.Clear();
		}		
	}
	
	/// <summary>
	/// A new version starts the run count and score history from zero.
	/// </summary>
	public override void OnVersionUpgraded()
	{
		PlayerPrefs.SetInt(m_RunsMadeSinceInstallOrUpateKey, 0);	
		
		PlayerPrefs.SetString(m_AverageScoresKey, string.Empty);
		m_AverageScores.Clear();
	}
	
	// A "first request" is counted from first install or a version upgrade. (A "viral install" will also count as first install)
	public override bool PassRulesForFirstRequest()
	{
		// Is there currently a popup showing? Then fail this round as too late
		if(AreAnyPopupShowing())
		{
			return false;
		}
		
		// Do we have a number of popup or app runs that meets the minimum requirements for popup to show?
		int numPopupRuns = PlayerPrefs.GetInt(m_RunsMadeSinceInstallOrUpateKey);
		// Reaching m_ForcePromptAfterRunNo (default 6) passes unconditionally; between
		// m_NumRunsBeforeFirstRequestAttempt (default 3) and that, only a standout score passes.
		if(numPopupRuns >= m_ForcePromptAfterRunNo)
		{
			return true;
		}
		else if(numPopupRuns >= m_NumRunsBeforeFirstRequestAttempt)
		{
			// Check for whether we have a high score since they last played
			// User should have more than a few scores
            float averageScore = GetAverageScore();

			// Needs a positive average, which also keeps the division below away from zero, and at
			// least the minimum number of stored scores.
			if (averageScore > 0f && m_AverageScores.Count >= m_NumRunsBeforeFirstRequestAttempt)
			{
				// Get last score and compare to average (ordered oldest to latest)
				float currentRunScore = m_AverageScores[m_AverageScores.Count-1];
				
				float currentRunOverAverage = currentRunScore / averageScore;

				// With the default 40, the last score must be at least 1.4 times the average:
				// average 1000 needs 1400 or more.
				if(currentRunOverAverage >= 1f + (m_ShowIfScoreIsBetterThanAverageByPercentage/100f))
				{
					return true;
				}
			}
		}

		return false;
	}
	
    public override bool PassRulesForNewVersionRequest()
    {
        return PassRulesForFirstRequest();
    }
	
	// A "re-request" is counted for subsequent version updates after they have been requested once
	public override bool PassRulesForReRequest()
	{
		// Is there currently a popup showing? Then fail this
		if(AreAnyPopupShowing())
		{
			return false;
		}
		
		// Has time passed since their last request that meets the minimum requirements for popup to show?
		int timeSinceLastAsked = cRateMeManager.GetInstance().GetTimeSinceLastAsked();
		
		// Time is in seconds; the default 86400 means once per 24 hours.
		if(timeSinceLastAsked < m_TimeBetwenRequests)
		{
			return false;
		}	

		return true;
	}
	
    // Any popup is showing?
    private bool AreAnyPopupShowing()
    {
        if(cPopupManager.GetInstance())
        {
            if (cPopupManager.GetInstance().AreAnyPopupsActive()
                || cPopupManager.GetInstance().AreAnyPopupsInQueue())
	        {
		        return true;
	        }
        }

        return false;
    }
	
	// IncrementRuns() this to make rules passable
	public void IncrementRuns()
	{
		if (cRateMeManager.GetInstance() == null)
		{
			return;
		}

		// Only do any of this is we're waiting to be asked, resets this at first scenes
		if(cRateMeManager.GetInstance().IsWaitingToBeAsked())
		{
			// Get total run value
			int totalRuns = PlayerPrefs.GetInt(m_RunsMadeSinceInstallOrUpateKey);
			
			// Add one to run value
			totalRuns = totalRuns + 1;
			
			// Save value
			PlayerPrefs.SetInt(m_RunsMadeSinceInstallOrUpateKey, totalRuns);
		}
	}

    /// <summary>
    /// Scores are recorded and saved only while the manager is still waiting to ask, so the history
    /// stops growing after a request.
    /// </summary>
    public void AddNewScore(int score)
    {
        if (cRateMeManager.GetInstance() == null)
        {
            return;
        }

        if (cRateMeManager.GetInstance().IsWaitingToBeAsked())
        {
            m_AverageScores.Add(score);
            PlayerPrefs.SetString(m_AverageScoresKey, SerialiseAverageScores());
        }
    }

    public void AddNewScore()
    {
        if (cGameManager.GetInstance() == null)
        {
            return;
        }

        if (cSaveDataComponent_Stats.GetInstance() == null)
        {
            return;
        }

        // Get total run value
        int currentRunScore = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        AddNewScore(currentRunScore);
    }
	
	/// <summary>
	/// Integer division: scores 10, 11 and 11 average 10. An empty list returns 0.
	/// </summary>
	private int GetAverageScore()
	{
		int count = 0;
		int total = 0;
		
		foreach(int score in m_AverageScores)
		{
			total += score;
			count++;
		}
		
		if(count == 0)
		{
			return total;
		}
		else
		{
			return total / count;
		}
	}
	
	/// <summary>
	/// Stored as a comma-separated list, e.g. "120,450,300", which DeserialiseAverageScores reads
	/// back.
	/// </summary>
	private string SerialiseAverageScores()
	{
		string serialised = string.Empty;
		int count = 0;
		
		foreach(int score in m_AverageScores)
		{
			// Append comma if making a list
			if(count > 0)
			{
				serialised += ",";
			}
			
			// Add new integer
			serialised += score.ToString();
			count += 1;
		}		
		
		return serialised;
	}
	
	private void DeserialiseAverageScores()
	{
		// Clear old list
		m_AverageScores.Clear();
		
		// Get saved string
		string averageScores = PlayerPrefs.GetString(m_AverageScoresKey);
		
		// Create len
		if(averageScores.Length > 0)
		{
			// Break up parts
			string[] splitArray = averageScores.Split(new char[]{','});
			
			foreach(string toConvert in splitArray)
			{
				// Try to convert to Int
				int convertedInt = 0;
				
				// Entries that fail to parse are dropped rather than failing the load.
				if(int.TryParse(toConvert, out convertedInt))
				{
					m_AverageScores.Add(convertedInt);
				}
			}			
		}
	}
}
