/*
 * Holds one mission's definition, parsed once from an XML node, together with its save data (ID,
 * count, active, complete and reward flags), which the owning manager can replace through Load.
 * Game code reports progress either as direct events through OnEvent or by re-reading a stat
 * through CheckMissionFromStat. Both paths only count when the event type matches, and both end in
 * CheckIfComplete. Complete logs analytics, raises a popup and asks the manager to collect
 * completed missions later. CollectReward then grants the currency once and has the manager
 * deactivate the mission.
 */
using System;
using System.Xml;
using UnityEngine;
using ElneRex;
using ZendeNor;

public class cMission
{
    /// <summary>
    /// Bounds the name scan in Initialise, so only event values 0 to 116 can ever be matched from
    /// the XML text.
    /// </summary>
    private const int MISSION_EVENT_TYPE_COUNT = 117;

    private int m_Group = -1;
    private string m_Name = string.Empty;
    private string m_Description = string.Empty;
    private string m_CompletedDescription = string.Empty;
    private cMissionTypes.eMissionEventTypes m_MissionType = cMissionTypes.eMissionEventTypes.MISSION_EVENT_TYPE_INVALID;
    /// <summary>
    /// Target count. It also divides the count in GetPercentageComplete and is substituted into the
    /// descriptions.
    /// </summary>
    private int m_ReachCount = 1;
    private int m_Reward = 0;
    private string m_Currency = string.Empty;
    /// <summary>
    /// When true, progress lives only within a game: OnEndGame zeroes the count, and
    /// CheckMissionFromStat reads the mission-period stat.
    /// </summary>
    private bool m_bResetCountBetweenGames = true;
    /// <summary>
    /// When true, events count even while the mission is inactive, and activation keeps the
    /// existing count.
    /// </summary>
    private bool m_bCountWhenInactive = false;
    private bool m_bFacebookRequired = false;

    /// <summary>
    /// Set on activation during runner mode and cleared at game end. CheckMissionFromStat uses it
    /// to choose how the baseline and the count are built.
    /// </summary>
    public bool m_bStartedMidGame = false;

    private cMissionManager.cMissionSaveData m_SaveData = new cMissionManager.cMissionSaveData();

    public cMission()
    {
    }

    /// <summary>
    /// Returns false only for a null node. Unknown child names are ignored, and values that fail to
    /// parse leave the TryParse out field at the parser's failure value.
    /// </summary>
    public bool Initialise(XmlNode rootNode)
    {
        if (rootNode == null)
        {
            Debug.LogError("no missions.Xml?");
            return false;
        }

        foreach (XmlNode node in rootNode)
        {
            if (node.Name == "ID")
            {
                int.TryParse(node.InnerText, out m_SaveData.m_iID);
            }
            else if (node.Name == "Group")
            {
                int.TryParse(node.InnerText, out m_Group);
            }
            else if (node.Name == "EventType")
            {
                // Matches the text against each enum value's name. If no name matches, the type
                // stays MISSION_EVENT_TYPE_INVALID.
                for (int iEvent = 0; iEvent < MISSION_EVENT_TYPE_COUNT; iEvent++)
                {
                    if (((cMissionTypes.eMissionEventTypes)iEvent).ToString() == node.InnerText)
                    {
                        m_MissionType = (cMissionTypes.eMissionEventTypes)iEvent;
                        break;
                    }
                }
            }
            else if (node.Name == "Name")
            {
                m_Name = node.InnerText;
            }
            else if (node.Name == "Description")
            {
                m_Description = node.InnerText;
            }
            else if (node.Name == "CompletedDescription")
            {
                m_CompletedDescription = node.InnerText;
            }
            else if (node.Name == "ReachCount")
            {
                int.TryParse(node.InnerText, out m_ReachCount);
            }
            else if (node.Name == "ResetCountBetweenGames")
            {
                bool.TryParse(node.InnerText, out m_bResetCountBetweenGames);
            }
            else if (node.Name == "CountWhenInactive")
            {
                bool.TryParse(node.InnerText, out m_bCountWhenInactive);
            }
            else if (node.Name == "FacebookRequired")
            {
                bool.TryParse(node.InnerText, out m_bFacebookRequired);
            }
            else if (node.Name == "Reward")
            {
                int.TryParse(node.InnerText, out m_Reward);
            }
            else if (node.Name == "Currency")
            {
                m_Currency = node.InnerText;
            }
        }

        // Runs after the loop, so the placeholder is filled whatever order the tags appear in. For
        // example, a ReachCount of 10 turns "Get [ReachCount]" into "Get 10".
        m_Description = m_Description.Replace("[ReachCount]", m_ReachCount.ToString());
        m_CompletedDescription = m_CompletedDescription.Replace("[ReachCount]", m_ReachCount.ToString());

        return true;
    }

    

    public void ResetAlltimeStartWhenActivated()
    {
        // -1 marks the baseline as unset, so the next CheckMissionFromStat captures a fresh
        // all-time baseline.
        m_SaveData.m_iAllTimeStatWhenActivated = -1;
    }

    public void Load(ref cMissionManager.cMissionSaveData missionSaveData)
    {
        m_SaveData = missionSaveData;
    }

    public int GetID()
    {
        return m_SaveData.m_iID;
    }

    public int GetGroup()
    {
        return m_Group;
    }

    public string GetName()
    {
        return m_Name;
    }

    public string GetDescription()
    {
        if (IsComplete())
            return m_CompletedDescription;

        return m_Description;
    }

    public int GetReward()
    {
        return m_Reward;
    }

    public string GetRewardCurrency()
    {
        return m_Currency;
    }

    public bool IsRewardCollected()
    {
        return m_SaveData.m_bRewardCollected;
    }

    public void CollectReward()
    {
        // Sets the flag before granting currency, so repeated calls grant the reward only once.
        // Deactivation below still runs on every call.
        if (!m_SaveData.m_bRewardCollected)
        {
            m_SaveData.m_bRewardCollected = true; 
            if (m_Currency != string.Empty)
            {
                cFatStoreManager.GetInstance().GiveItemForFree(m_Currency, m_Reward, "Mission Reward");
            }
        }

        cMissionManager.GetInstance().SetMissionActive(m_SaveData.m_iID, false);
    }

    public bool IsActive()
    {
        return m_SaveData.m_bActive;
    }

    public void SetActive(bool bActive)
    {
        // Returns early when an active mission is activated again, so a second activation never
        // resets it. Deactivation always goes through the other branch.
        if (m_SaveData.m_bActive && bActive)
            return;

        // Activating a mission that is already complete falls through to the else branch and
        // leaves it inactive.
        if (bActive && !m_SaveData.m_bComplete)
        {
            if (!m_bCountWhenInactive)
            {
                m_SaveData.m_iCount = 0;
            }
            
            m_SaveData.m_bActive = true;
            m_SaveData.m_bComplete = false;
            // Clears the stat baseline so it is recaptured relative to this activation.
            m_SaveData.m_iAllTimeStatWhenActivated = -1;

            if (cGameManager.GetInstance() != null && cGameManager.GetInstance().IsRunnerMode())
            {
                m_bStartedMidGame = true;
            }
            else
            {
                m_bStartedMidGame = false;
            }
        }
        else
        {
            m_SaveData.m_bActive = false;
        }
    }

    public bool IsComplete()
    {
        return m_SaveData.m_bComplete;
    }

    public void Complete(bool purchased, double price=0)
    {
        // Guards against double completion, so analytics, the popup and the delayed collection
        // happen once per mission.
        if (!m_SaveData.m_bComplete)
        {
            string type = "Completed";
            if (purchased)
                type = "Purchased";

            cAnalyticsManager.GetInstance().LogEvent("Missions", price,
                new string[] { "Type", type,
                    type,GetID().ToString(),
                "Time",cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory()});

            // Set before the popup call, so GetDescription below returns the completed
            // description.
            m_SaveData.m_bComplete = true;
            cSaveDataComponent_Stats.GetInstance().SetStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_MISSION_COMPLETED, 0);

            if (cNotificationManager.GetInstance() != null)
            {
                cNotificationManager.GetInstance().AddNewMissionPopup(GetName(), GetDescription());
            }

            cMissionManager.GetInstance().CollectCompletedMissionsDelayed();
        }
    }

    public bool CheckIfComplete()
    {
        // All four conditions must hold: count reached, active, not yet complete and reward not
        // collected.
        if (m_SaveData.m_iCount >= m_ReachCount &&
            m_SaveData.m_bActive &&
            !m_SaveData.m_bComplete &&
            !m_SaveData.m_bRewardCollected)
        {
            Complete(false);
            return true;
        }
        return false;
    }

    public bool IsValid()
    {
        bool bValid = true;

        // A mission that needs a social connection is invalid until the local player is connected.
        // Otherwise it is valid only while it is inactive.
        if (bValid && m_bFacebookRequired && !cSocialPlayerManager.GetInstance().GetMe().IsConnectedToSocialService(eSocialType.SOCIAL_FACEBOOK))
        {
            bValid = false;
        }

        if (bValid)
        {
            return !m_SaveData.m_bActive;
        }
        return false;
    }

    public float GetPercentageComplete()
    {
        // Capped at 1, so a count of 3 of 5 gives 0.6 and 7 of 5 still gives 1.0.
        return Mathf.Min((float)m_SaveData.m_iCount / (float)m_ReachCount, 1.0f);
    }

    public bool IsEventType(cMissionTypes.eMissionEventTypes MissionType)
    {
        return MissionType == m_MissionType;
    }

    public void OnEndGame()
    {
        // Only active missions are zeroed, so counts gathered while inactive survive the end of a
        // game.
        if(m_bResetCountBetweenGames && IsActive())
        {
            m_SaveData.m_iCount = 0;
        }

        m_bStartedMidGame = false;
    }

    public bool OnEvent(cMissionTypes.eMissionEventTypes MissionType, int SetCount = -1, bool additive = false)
    {
        if (MissionType == m_MissionType)
        {
            // Progress is counted only when the mission is active or is allowed to count while
            // inactive.
            if (m_SaveData.m_bActive || m_bCountWhenInactive)
            {
                // -1, the default, adds one. A count with additive adds to the total, so 4 plus 3
                // gives 7. Without additive it overwrites the count.
                if (SetCount > -1)
                {
                    if (additive)
                    {
                        m_SaveData.m_iCount += SetCount;
                    }
                    else
                    {
                        m_SaveData.m_iCount = SetCount;
                    }
                }
                else
                {
                    m_SaveData.m_iCount++;
                }

                CheckIfComplete();
            }
        }
        return false;
    }

    public bool CheckMissionFromStat(cMissionTypes.eMissionEventTypes MissionType, cStatsEnum.eIntStats stat)
    {
        if (MissionType == m_MissionType)
        {
            if (m_SaveData.m_bActive || m_bCountWhenInactive)
            {
                int count = 0;

                // Three sources: per-game missions use the mission-period stat, missions that
                // count while inactive use the all-time stat, and the rest measure growth since
                // activation.
                if (m_bResetCountBetweenGames)
                {
                    count = cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS);
                }
                else if (!m_bCountWhenInactive)
                {
                    int missionCount = cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS);
                    int currentCount = cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
                    int alltimeStat = cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);

                    // First check after activation records the current all-time value as the
                    // baseline. When activation happened mid-game, the current game's value is
                    // added to it.
                    if (m_SaveData.m_iAllTimeStatWhenActivated == -1)
                    {
                        m_SaveData.m_iAllTimeStatWhenActivated = alltimeStat;
                        if (m_bStartedMidGame)
                        {
                            m_SaveData.m_iAllTimeStatWhenActivated += currentCount;
                        }
                    }
                    else if (m_SaveData.m_iAllTimeStatWhenActivated == 0)
                    {
                        //loaded from igf mid mission mode
                        m_SaveData.m_iAllTimeStatWhenActivated = alltimeStat - m_SaveData.m_iCount;
                    }
                    if (m_bStartedMidGame)
                    {
                        count = missionCount;
                    }
                    else
                    {
                        // Example: baseline 40, all-time 45, mission-period 3 gives 45 + 3 - 40 =
                        // 8. For the two spending types the mission-period value is then
                        // subtracted again, giving 5.
                        count = alltimeStat + missionCount - m_SaveData.m_iAllTimeStatWhenActivated;

                        if (m_MissionType == cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_GEMS ||
                            m_MissionType == cMissionTypes.eMissionEventTypes.MISSION_EVENT_SPEND_MICROFILMS)
                        {
                            //these are never reset on death so we need to take off what has been spent this game
                            count -= missionCount;
                        }
                    }
                }
                else
                {
                    count = cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME);
                }

                m_SaveData.m_iCount = count;
                // Clamps negatives, which occur when the baseline exceeds the current stats.
                if (m_SaveData.m_iCount < 0)
                {
                    m_SaveData.m_iCount = 0;
                }

                return CheckIfComplete();
            }
        }
        return false;
    }

    public int GetRemainingCount()
    {
        // Goes negative once the count passes the target, for example 12 of 10 gives -2.
        int remaining = m_ReachCount - m_SaveData.m_iCount;

        return remaining;
    }

    public int GetCurrentCount()
    {
        return m_SaveData.m_iCount;
    }
}
