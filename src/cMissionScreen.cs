/*
 * Controls the mission screen. It shows the active missions in fixed slots and animates a progress
 * bar toward the percentage of active missions complete. Refresh runs on enable, on disable and on
 * the manager's OnMissionsChanged event. Each refresh runs purchase-based mission checks once the
 * store is synced, fills each cMissionItem, updates the percentage and next-multiplier text, and
 * switches between the item list and the no-more-missions panel. While the screen is enabled, the
 * manager's m_bMissionScreenActive flag is set, and leaving the screen collects set missions that
 * were finished there.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using ElneRex;
          

public class cMissionScreen : MonoBehaviour 
{

    public cMissionItem[]       m_MissionItems;
    public  TextMeshProUGUI     m_PercentageComplete;
    public  TextMeshProUGUI     m_NextMultiplierText;
    public  Slider		        m_ProgressSliderBar;
    public GameObject           m_ItemsObj;
    public GameObject           m_NoMoreMissionsObj;
    [HideInInspector]
    public int m_HighestWorkingSoomlaID = -1;

    // Other
    int                                         m_TargetProgressBar;
    /// <summary>
    /// Set by RefreshItems and read right after it. It is true when no assigned slot holds an
    /// active mission.
    /// </summary>
    bool                                        m_bOutOfMissions;

	// Use this for initialization
	void Start () 
    {
        // The subscription lasts until OnDestroy, so mission changes still refresh the screen
        // while it is disabled.
        cMissionManager.OnMissionsChanged += Refresh;
        Refresh();

        NoMoreMissions(m_bOutOfMissions);
	    return;
	}

    void OnDestroy()
    {
        cMissionManager.OnMissionsChanged -= Refresh;
    }

    void Update()
    {
        if (m_ProgressSliderBar != null)
        {
            // Rising progress climbs one unit per frame toward the target, while falling progress
            // snaps straight down.
            if (m_TargetProgressBar > m_ProgressSliderBar.value)
            {
                m_ProgressSliderBar.value++;
            }
            else if (m_TargetProgressBar < m_ProgressSliderBar.value)
            {
                m_ProgressSliderBar.value = m_TargetProgressBar;
            }

            // At 100 the screen refreshes and the manager collects the completed set. This repeats
            // every frame for as long as the value stays at or above 100.
            if (m_ProgressSliderBar.value >= 100)
            {
                Refresh();
                cMissionManager.GetInstance().CollectCompletedSetMissions();
            }
        }
    }

    public void OnEnable()
    {
        // On first activation OnEnable runs before Start, so this first refresh happens before the
        // event subscription.
        Refresh();

        // Screen is active
        if (cMissionManager.GetInstance() != null)
        {
            cMissionManager.GetInstance().m_bMissionScreenActive = true;
        }
    }

    public void OnDisable()
    {
        // Completed set missions are collected when leaving, even if the bar never reached 100.
        Refresh();
        
        // Make sure to collect all missions which were completed while on this screen
        cMissionManager.GetInstance().CollectCompletedSetMissions();

        // Screen is inactive
        cMissionManager.GetInstance().m_bMissionScreenActive = false;
    }

    private void Refresh()
    {
        // Make sure any new missions completed when we enter the screen should be collected
        if (cFatStoreManager.GetInstance() != null)
        {
            // Gadget and character purchase checks run only once the store has initialised and is
            // not syncing.
            if (cFatStoreManager.GetInstance().HasSoomlaBeenInitialised() && !cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
            {
                cMissionManager.GetInstance().CheckGadgetMissions();
                cMissionManager.GetInstance().CheckCharacterPurchaseMissions();
            }
        }

        // Items are refreshed first because NoMoreMissions reads the m_bOutOfMissions flag that
        // RefreshItems sets.
        RefreshItems();
        UpdateMultiplierInfoBox();
        NoMoreMissions(m_bOutOfMissions);
    }

    public void CheckSoomlaID(int group)
    { 
        // Keeps the maximum: reporting group 3 after group 5 leaves 5.
        if(m_HighestWorkingSoomlaID<group)
        {
            m_HighestWorkingSoomlaID = group;
        }
    }

    void RefreshItems()
    {
		bool bOutOfMissions = true;
        // Slots past m_MissionItems.Length and unassigned slots are skipped. Only missions found
        // in assigned slots stop the screen from counting as out of missions.
        for (int i = 0; i < cMissionManager.MAX_ACTIVE_MISSIONS; i++ )
        {
            if (cMissionManager.GetInstance() != null && i < m_MissionItems.Length)
            {
                if (m_MissionItems[i] != null)
                {
                    cMission mission = cMissionManager.GetInstance().GetActiveMission(i);
                    if (mission != null)
                    {
						bOutOfMissions = false;
                        // A mission that is complete but uncollected shows COMPLETE. One that is
                        // complete and collected, or an empty slot, shows INACTIVE. Anything else
                        // shows ACTIVE.
                        if (mission.IsComplete())
                        {
                            if (!mission.IsRewardCollected())
                            {
                                m_MissionItems[i].SetState(cMissionItem.eMissionItemState.MISSIONITEM_STATE_COMPLETE);
                            }
                            else
                            {
                                m_MissionItems[i].SetState(cMissionItem.eMissionItemState.MISSIONITEM_STATE_INACTIVE);
                            }
                        }
                        else
                        {
                            m_MissionItems[i].SetState(cMissionItem.eMissionItemState.MISSIONITEM_STATE_ACTIVE);
                        }
                        // SetMissionID comes before SetDescription so that the substituted counts
                        // come from this mission.
                        m_MissionItems[i].SetMissionID(mission.GetID());
                        m_MissionItems[i].SetGroup(mission.GetGroup());
                        m_MissionItems[i].SetName(mission.GetName());
                        m_MissionItems[i].SetDescription(mission.GetDescription());
                    }
                    else
                    {
                        m_MissionItems[i].SetState(cMissionItem.eMissionItemState.MISSIONITEM_STATE_INACTIVE);
                    }
                }
            }
        }

		if (bOutOfMissions)
        {
            m_bOutOfMissions = true;
        }
        else
        {
            m_bOutOfMissions = false;

        }
    }

    private void UpdateMultiplierInfoBox()
    {
        cMissionManager manager = cMissionManager.GetInstance();
        if (manager == null)
            return;

        float percentageComplete = manager.GetPercentageOfActiveMissionsComplete();
		if (m_PercentageComplete != null)
        {
            // The percentage is truncated: 66.7 shows as "66% Complete" and sets a bar target of
            // 66.
            m_PercentageComplete.SetText((int)percentageComplete + "% Complete");
        }

        m_TargetProgressBar = (int) percentageComplete;

        float multiplier = cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(false);
        if (m_NextMultiplierText != null)
        {
            // Shows the multiplier after the next set: a current 1.5 plus an increase of 0.5 gives
            // "x2".
            float nextMultiplier = multiplier + cMissionManager.GetInstance().m_ScoreMultiplierIncrease;
            m_NextMultiplierText.SetText("x" + nextMultiplier);
        }
    }

    void NoMoreMissions( bool noneLeft )
    {
        if (noneLeft)
        {
            // Both objects must be assigned, and exactly one of them is active at a time.
            m_ItemsObj.SetActive(false);
            m_NoMoreMissionsObj.SetActive(true);
        }
        else
        {
            m_ItemsObj.SetActive(true);
            m_NoMoreMissionsObj.SetActive(false);
        }
    }
}
