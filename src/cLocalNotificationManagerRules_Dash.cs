/*
 * Decides when to ask the player about local notifications, using a run count and recorded scores
 * kept in PlayerPrefs. SetupRules must run first: it creates the run counter and loads the
 * comma-separated score string into m_AverageScores. IncrementRuns and the AddNewScore overloads
 * record each run, but only while cRateMeManager exists and reports it is waiting to be asked.
 * PassRulesForFirstRequest allows the first request after a set number of runs, or earlier on a
 * score well above the stored average. PassRulesForReRequest allows later requests once enough
 * time has passed, and both refuse while any popup is open or queued.
 */
using UnityEngine;
using System.Collections.Generic;

public class cLocalNotificationManagerRules_Dash : cLocalNotificationManagerRules
{
    /// <summary>
    /// Both keys persist across sessions; the second one holds every recorded score as a
    /// comma-separated string, not an average.
    /// </summary>
    private const string m_RunsMadeSinceInstallOrUpateKey = "LocalNotificationRulesGamesPlayed";
    private const string m_AverageScoresKey = "LocalNotificationRulesAverageScore";

    [Tooltip("The time between local notification requests in seconds. 86400 is 24 hours")]
    public int m_TimeBetwenRequests = 86400;

    [Tooltip("Number of runs before we start trying to show any popup")]
    public int m_NumRunsBeforeFirstRequestAttempt = 3;

    [Tooltip("If you've not seen the popup before this many runs, just force it to show anyway")]
    public int m_ForcePromptAfterRunNo = 6;

    /// <summary>
    /// Threshold for an early first request: 40 means the latest score must be at least 1.4 times
    /// the stored average.
    /// </summary>
    public float m_ShowIfScoreIsBetterThanAverageByPercentage = 40.0f;

    /// <summary>
    /// Every recorded score in the order it was added, so the last entry is the latest run.
    /// </summary>
    private List<int> m_AverageScores = new List<int>();

    //-------------------------------------------------------------------
    public override void SetupRules()
    {
        if (!PlayerPrefs.HasKey(m_RunsMadeSinceInstallOrUpateKey))
        {
            PlayerPrefs.SetInt(m_RunsMadeSinceInstallOrUpateKey, 0);
        }

        // An existing key is parsed back into the list; otherwise an empty string is stored so the
        // key exists for later runs.
        if (PlayerPrefs.HasKey(m_AverageScoresKey))
        {
            DeserialiseAverageScores();
        }
        else
        {
            PlayerPrefs.SetString(m_AverageScoresKey, string.Empty);
            m_AverageScores.Clear();
        }
    }

    //-------------------------------------------------------------------
    public override bool PassRulesForFirstRequest()
    {
        if (AreAnyPopupShowing())
        {
            return false;
        }

        // GetInt returns 0 if the key is missing, so a call before SetupRules behaves like a fresh
        // install.
        int runsPlayedSinceInstallOrUpdate = PlayerPrefs.GetInt(m_RunsMadeSinceInstallOrUpateKey);

        // If this is our n-th run, just ask the player
        if (runsPlayedSinceInstallOrUpdate >= m_ForcePromptAfterRunNo)
        {
            return true;
        }

        // Between the attempt threshold and the forced run, only a standout score qualifies.
        // Example: scores 10, 20 and 25 give an integer average of 18 (55 / 3); 25 / 18 is about
        // 1.39, below the 1.4 needed at 40 percent, so no request is made.
        if (runsPlayedSinceInstallOrUpdate >= m_NumRunsBeforeFirstRequestAttempt)
        {
            float averageScore = GetAverageScore();
            if (averageScore > 0)
            {
                // The average includes the latest score itself, and at least
                // m_NumRunsBeforeFirstRequestAttempt scores must be stored. An average of 0 or
                // below is skipped, which also keeps the division from being by zero.
                if ((m_AverageScores.Count >= m_NumRunsBeforeFirstRequestAttempt) && (m_AverageScores.Count > 0))
                {
                    float latestScore = m_AverageScores[m_AverageScores.Count - 1];
                    float scoreRatio = (float)latestScore / (float)averageScore;
                    if (scoreRatio >= (1.0f + m_ShowIfScoreIsBetterThanAverageByPercentage / 100.0f))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    //-------------------------------------------------------------------
    public override bool PassRulesForReRequest()
    {
        if (AreAnyPopupShowing())
        {
            return false;
        }

        int TimeSinceLastAsked = cLocalNotificationManager.GetInstance().GetTimeSinceLastAsked();

        // A re-request passes once the time since the last request reaches m_TimeBetwenRequests;
        // an exactly equal value counts as enough.
        if (TimeSinceLastAsked < m_TimeBetwenRequests)
        {
            return false;
        }

        return true;
    }

    //-------------------------------------------------------------------
    private bool AreAnyPopupShowing()
    {
        // With no popup manager present, this reports nothing showing, so the rules can still
        // pass.
        if (cPopupManager.GetInstance())
        {
            if (cPopupManager.GetInstance().AreAnyPopupsActive() ||
                cPopupManager.GetInstance().AreAnyPopupsInQueue())
            {
                return true;
            }
        }
        return false;
    }

    //-------------------------------------------------------------------
    public void IncrementRuns()
    {
        if (cRateMeManager.GetInstance() == null)
        {
            // Still not ready for checking these
            return;
        }

        // Runs are counted only while the rate-me manager is waiting to be asked; otherwise the
        // stored counter stays as it is.
        if (cRateMeManager.GetInstance().IsWaitingToBeAsked())
        {
            int runsPlayedSinceInstallOrUpdate = PlayerPrefs.GetInt(m_RunsMadeSinceInstallOrUpateKey);
            runsPlayedSinceInstallOrUpdate++;
            PlayerPrefs.SetInt(m_RunsMadeSinceInstallOrUpateKey, runsPlayedSinceInstallOrUpdate);
        }
    }

    //-------------------------------------------------------------------
    public void AddNewScore(int score)
    {
        if (cRateMeManager.GetInstance() == null)
        {
            // Still not ready for checking these
            return;
        }

        if (cRateMeManager.GetInstance().IsWaitingToBeAsked())
        {
            // Each new score is written back to PlayerPrefs at once, so the stored string matches
            // the list after every call.
            m_AverageScores.Add(score);
            PlayerPrefs.SetString(m_AverageScoresKey, SerialiseAverageScores());
        }
    }

    //-------------------------------------------------------------------
    public void AddNewScore()
    {
        // Needs both the game manager and the stats component. The score is this run's points from
        // the current-game stats period, passed to AddNewScore(int), which applies the rate-me
        // check.
        if (cGameManager.GetInstance() == null)
        {
            // Still not ready for checking these
            return;
        }

        if (cSaveDataComponent_Stats.GetInstance() == null)
        {
            // Still not ready for checking these
            return;
        }

        // Get the amount of points the player got in their run
        int score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);

        AddNewScore(score);
    }

    //-------------------------------------------------------------------
    private int GetAverageScore()
    {
        // Integer mean of all stored scores, rounded toward zero; an empty list returns 0.
        int numRuns = 0;
        int average = 0;

        foreach (int score in m_AverageScores)
        {
            average += score;
            numRuns++;
        }

        if (numRuns == 0)
        {
            return average;
        }

        return (average / numRuns);
    }

    //-------------------------------------------------------------------
    private string SerialiseAverageScores()
    {
        // Joins scores with commas and no spaces: 10, 20 and 25 become 10,20,25, and an empty list
        // gives an empty string.
        string result = string.Empty;
        int numRuns = 0;
        foreach (int score in m_AverageScores)
        {
            if (numRuns > 0)
            {
                result += ",";
            }
            result += score.ToString();
            numRuns++;
        }
        return result;
    }

    //-------------------------------------------------------------------
    private void DeserialiseAverageScores()
    {
        m_AverageScores.Clear();

        // Splits on the comma character and skips any piece that does not parse as an int; an
        // empty stored string leaves the list empty.
        string scoresString = PlayerPrefs.GetString(m_AverageScoresKey);
        if (scoresString.Length > 0)
        {
            string[] words = scoresString.Split(","[0]);
            foreach (string scoreString in words)
            {
                int score = 0;
                if (int.TryParse(scoreString, out score))
                {
                    m_AverageScores.Add(score);
                }
            }
        }
    }
}
