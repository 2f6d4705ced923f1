/*
 * A single persistent instance checks every few seconds, outside a live runner session, whether
 * the weekly leaderboard result should be announced. It fires the popup event at most once per
 * session, guarded by a PlayerPrefs key that Start clears. GiveAward picks the highest-priority
 * configured reward the player qualifies for and stores it. ActuallyGiveReward later grants that
 * stored item through the store manager. The smallest player count required by any reward is
 * exposed to callers.
 */
using UnityEngine;
using UnityEngine.Events;
using ZendeNor;
using ElneRex;

public class cWeeklyTournamentManager : MonoBehaviour {

    /// <summary>
    /// A reward rule set in the inspector; it is serializable so the array can be edited there.
    /// </summary>
    [System.Serializable]
    public class cWeeklyTournamentRewards
    {
        [TooltipAttribute("What is the proprity of this reward. The higher priority will always win (i.e. if there are multiple possible awards available, this one will win. This value should always be set")]
        public int m_RewardPriority = 0;


        // If the minimum number of players needed for this reward
        [TooltipAttribute("If there is a minimum number of players needed for the reward, what is it")]
        public int m_MinPlayersNeeded = 3;


        // What position do I have to be in for this reward
        [TooltipAttribute("What position do I have to obtain to get this reward (not zero-based!)")]
        public int m_MyPositionNeeded = 1;
        
        public string m_SoomlaItemToGive = "currency_gems";

        [TooltipAttribute("How many items to give? e.g. if you are giving gems, setting this to 500 will give 500 gems")]
        public int m_NumItemsToGive = 1;

        /// <summary>
        /// Qualifies when enough players took part, the position is at or better than the one
        /// needed (1 is first), and the priority beats the best found so far; position 2 of 5
        /// players meets a rule needing top 3 with at least 3 players.
        /// </summary>
        public bool ShouldRewardBeGiven(int myPos, int numPlayers, int currentPriority)
        {
            if (numPlayers >= m_MinPlayersNeeded && myPos <= m_MyPositionNeeded && currentPriority < m_RewardPriority)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies this reward into the caller's variables, including raising the caller's priority
        /// so that lower-priority rules stop matching.
        /// </summary>
        public void GetRewardDetails(ref string itemToGive, ref int amountToGive, ref int currentPriority)
        {
            itemToGive = m_SoomlaItemToGive;
            amountToGive = m_NumItemsToGive;
            currentPriority = m_RewardPriority;
        }
    }

    /// <summary>
    /// Set by the first instance to wake; any later instance destroys itself.
    /// </summary>
    private static cWeeklyTournamentManager m_Instance = null;

    /// <summary>
    /// Starts at m_CheckFrequency in Start, so the first check runs on the first eligible frame.
    /// </summary>
    private float m_Timer = 0.0f;

    public cWeeklyTournamentRewards[] m_WeeklyTournamentRewards;

    public UnityEvent m_ShowPopup;

    public string m_LeaderboardName = "Main";

    public float m_CheckFrequency = 3;

    [TooltipAttribute("Enable this to show the popup all the time")]
    public bool m_TestShow = false;

    /// <summary>
    /// Smallest m_MinPlayersNeeded across the rewards, computed in Start; stays 1 when the array is
    /// empty.
    /// </summary>
    private int m_MinNumberOfPlayersNeeded = 1;

    /// <summary>
    /// The reward chosen by the most recent GiveAward call, which ActuallyGiveReward later grants.
    /// </summary>
    private string m_CurrentRewardSoomlaID;
    private int m_CurrentRewardAmount;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Removing the duplicate at once stops its Start and Update from running, for example
            // when a scene holding another copy loads.
            DestroyImmediate(gameObject);
        }
    }

    public static cWeeklyTournamentManager GetInstance()
    {
        return m_Instance;
    }

    void Start()
    {
        m_Timer = m_CheckFrequency;

        // Keeps the minimum over all rewards; values of 3, 2 and 5 give 2.
        int num = m_WeeklyTournamentRewards.Length;
        for (int i = 0; i < num; i++)
        {
            if (i == 0)
            {
                m_MinNumberOfPlayersNeeded = m_WeeklyTournamentRewards[i].m_MinPlayersNeeded;
            }
            else
            {
                int val = m_WeeklyTournamentRewards[i].m_MinPlayersNeeded;
                if (val < m_MinNumberOfPlayersNeeded)
                {
                    m_MinNumberOfPlayersNeeded = val;
                }
            }
        }

        // Clearing the key at startup lets the popup show once again in each new session.
        if (PlayerPrefs.HasKey("WeeklyTournamentShown"))
        {
            PlayerPrefs.DeleteKey("WeeklyTournamentShown");
        }
    }

    void Update()
    {
        if (m_TestShow)
        {
            m_TestShow = false;
        }

        if (cGameManager.GetInstance() == null)
        {
            return;
        }

        // Time only accumulates outside runner mode or after the runner has died, so the popup
        // never fires mid-run.
        if (!cGameManager.GetInstance().IsRunnerMode() || !cGameManager.GetInstance().IsRunnerAlive())
        {
            m_Timer += Time.deltaTime;

            if (m_Timer > m_CheckFrequency)
            {
                if (cSocialPlayerManager.GetInstance() != null)
                {
                    if (cPopupManager.GetInstance() != null)
                    {
                        if (!string.IsNullOrEmpty(m_LeaderboardName))
                        {
                            if (cSocialPlayerManager.GetInstance().IsConnetedToFacebook() || m_TestShow)
                            {
                                if (cPopupManager.GetInstance().AreAnyPopupsActive())
                                {
                                    // Returning here skips the timer reset below, so the check
                                    // repeats on the next frame until no popup is active.
                                    return;
                                }

                                // The popup also needs a ShowWeeklyLeaderboardIndex of zero or
                                // more for this leaderboard.
                                if (cSocialPlayerManager.GetInstance().GetLeaderboardMode(m_LeaderboardName).ShowWeeklyLeaderboardIndex >= 0 || m_TestShow)
                                {
                                    // See if we have already shown the event
                                    if (!PlayerPrefs.HasKey("WeeklyTournamentShown"))
                                    {
                                        m_ShowPopup.Invoke();
                                        // Marks the popup as shown so later checks in this session
                                        // skip the event.
                                        PlayerPrefs.SetInt("WeeklyTournamentShown", 1);
                                    }
                                }
                            }
                        }
                    }
                }

                m_Timer = 0.0f;
            }
        }
    }

    public int GetMinNumberOfPlayersNeededForReward()
    {
        return m_MinNumberOfPlayersNeeded;
    }

    public bool GiveAward(int myPosition, int numPlayers, out string soomlaItemId, out int amountToGive)
    {
        int numRewards = m_WeeklyTournamentRewards.Length;

        // Starts below any priority so that a rule with priority 0 can still match, and each match
        // raises it; with priorities 1, 5 and 3 all qualifying, 1 then 5 are taken and 3 is
        // rejected.
        int bestRewardPriory = -1;

        soomlaItemId = string.Empty;
        amountToGive = 0;
        for (int i = 0; i < numRewards; i++)
        {
            if (m_WeeklyTournamentRewards[i].ShouldRewardBeGiven(myPosition, numPlayers, bestRewardPriory))
            {
                m_WeeklyTournamentRewards[i].GetRewardDetails(ref soomlaItemId, ref amountToGive, ref bestRewardPriory);
            }
        }

        // Stored even when nothing qualifies, so a failed GiveAward leaves ActuallyGiveReward with
        // nothing to grant.
        m_CurrentRewardAmount = amountToGive;
        m_CurrentRewardSoomlaID = soomlaItemId;

        // i.e, if we have a SoomlaId and we are actually giving something then return TRUE
        if (!string.IsNullOrEmpty(soomlaItemId) && amountToGive > 0)
        {
            return true;
        }

        return false;
    }

    public void ActuallyGiveReward()
    {
        if (!string.IsNullOrEmpty(m_CurrentRewardSoomlaID) && m_CurrentRewardAmount > 0)
        {
            cFatStoreManager.GetInstance().GiveItemForFree(m_CurrentRewardSoomlaID, m_CurrentRewardAmount, "Weekly Reward Prize");
        }
    }
}
