/*
 * One row of the mission screen that doubles as a store item for buying a skip of its mission.
 * cMissionScreen pushes state, ID, group, name and description into it on each refresh. SetGroup
 * triggers Refresh, which picks a "Mission_Skip_" store ID for the group, falls back to a lower
 * group when that ID is missing, and then sets up the store item. A successful purchase
 * force-completes the mission, but only while the row is still active.
 */
using UnityEngine;
using TMPro;
using Soomla.Store;
using ElneRex;

public class cMissionItem : cStoreItem
{
    /// <summary>
    /// Drives which set of props is visible. COMPLETE and INACTIVE look the same, but only ACTIVE
    /// lets a purchase complete the mission.
    /// </summary>
    public enum eMissionItemState
    {
        MISSIONITEM_STATE_ACTIVE,		// Show incomplete
        MISSIONITEM_STATE_COMPLETE,		// Show complete
        MISSIONITEM_STATE_INACTIVE,		// Show complete
    };

    public GameObject       Incomplete;					// Incomplete set of props
    public GameObject       Complete;					// Complete set of props
    public TextMeshProUGUI  NameText;
    public TextMeshProUGUI  DescriptionText;

    // Mission Screen
    public cMissionScreen   m_MissionScreen;

    // Other
    string                  m_OriginalDescription;      // Used to replace the [RemainingCount] text value


    /// <summary>
    /// -1 means not set yet: UpdateDescription writes nothing until the ID is set, and Refresh
    /// skips store setup for any group of 0 or below.
    /// </summary>
    private int                 m_iMissionID = -1;
    private int                 m_iGroup = -1;
    private eMissionItemState   m_State = eMissionItemState.MISSIONITEM_STATE_INACTIVE;

    public void SetMissionID(int ID)
    {
        m_iMissionID = ID;
    }

    public void SetName(string name)
    {
        if (NameText != null)
        {
            NameText.SetText(name);
        }
    }

    public void SetGroup(int Group)
    {
        m_iGroup = Group;
        // Setting the group re-runs the store ID lookup, so the store item follows whatever
        // mission now sits in this slot.
        Refresh();
    }

    public void SetDescription( string description )
    {
        if( DescriptionText != null )
        {
            // The token template is kept so each later update substitutes fresh counts. It is
            // stored only when DescriptionText exists, which also keeps UpdateDescription from
            // writing to a missing text.
            m_OriginalDescription = description;
            UpdateDescription();
        }
    }

    public override void Refresh()
    {
        // Without the screen there is no fallback ID to read, so nothing is set up.
        if (m_MissionScreen == null)
            return;

        bool bSkipUnlockSet = true;

        if (m_iGroup > 0)
        {
            try
            {
                // Group 7 gives "Mission_Skip_007". If no store item has that ID, GetVirtualItem
                // throws VirtualItemNotFoundException and the fallback below runs.
                m_SoomlaItemID = "Mission_Skip_" + m_iGroup.ToString("000");
                VirtualItem item = GetVirtualItem(m_SoomlaItemID);

            }
            catch (VirtualItemNotFoundException)
            {
                bSkipUnlockSet = false;

                // Reuses the highest group the screen has seen resolve; for example, 5 gives
                // "Mission_Skip_005".
                int iHighestWorkingSoomlaID = m_MissionScreen.m_HighestWorkingSoomlaID;
                if (iHighestWorkingSoomlaID != -1)
                {
                    m_SoomlaItemID = "Mission_Skip_" + iHighestWorkingSoomlaID.ToString("000");
                    VirtualItem item = GetVirtualItem(m_SoomlaItemID);
                }
                else
                {
                    // With no known working group, the loop steps down one group at a time: group
                    // 4 tries 003, 002, 001 and 000 until one resolves. It returns after trying
                    // group 0 whether or not that ID resolved, so SetupStoreItem is skipped in
                    // that case.
                    int iTestGroup = m_iGroup;
                    bool bWorking = false;
                    while (!bWorking)
                    {
                        iTestGroup--;
                        bWorking = true;
                        try
                        {
                            m_SoomlaItemID = "Mission_Skip_" + iTestGroup.ToString("000");
                            VirtualItem item = GetVirtualItem(m_SoomlaItemID);
                        }
                        catch (VirtualItemNotFoundException)
                        {
                            bWorking = false;
                        }

                        if (iTestGroup == 0)
                            return;
                    }
                }
            }

            // Only a group that resolved directly is reported to the screen as a working ID;
            // fallback IDs are not.
            if (bSkipUnlockSet)
                m_MissionScreen.CheckSoomlaID(m_iGroup);

            // Uses whichever m_SoomlaItemID was chosen above.
            SetupStoreItem();
        }
    }

    public override void OnPurchaseSuccess()
    {
        base.OnPurchaseSuccess();
        // The base handling runs first, and the mission is then completed only if this row is
        // still active.
        BuyMissionUnlock();
    }

    public void SetState( eMissionItemState state )
    {
        // All three states show the name and description and re-substitute the tokens. ACTIVE
        // shows the Incomplete props; the other two states show the Complete props.
        switch( state )
        {
            case eMissionItemState.MISSIONITEM_STATE_ACTIVE:
                {
                    if( Incomplete != null )
                    {
                        Incomplete.SetActive(true);
                    }
                    if( Complete != null )
                    {
                        Complete.SetActive(false);
                    }

                    if( NameText != null )
                    {
                        NameText.gameObject.SetActive(true);
                    }
                    if( DescriptionText != null )
                    {
                        DescriptionText.gameObject.SetActive(true);
                    }

                    UpdateDescription();
                }
                break;
            case eMissionItemState.MISSIONITEM_STATE_COMPLETE:
                {
                    if( Incomplete != null )
                    {
                        Incomplete.SetActive(false);
                    }
                    if( Complete != null )
                    {
                        Complete.SetActive(true);
                    }

                    if (NameText != null)
                    {
                        NameText.gameObject.SetActive(true);
                    }
                    if (DescriptionText != null)
                    {
                        DescriptionText.gameObject.SetActive(true);
                    }

                    UpdateDescription();
                }
                break;
            case eMissionItemState.MISSIONITEM_STATE_INACTIVE:
                {
                    if( Incomplete != null )
                    {
                        Incomplete.SetActive(false);
                    }
                    if( Complete != null )
                    {
                        Complete.SetActive(true);
                    }
                    if (NameText != null)
                    {
                        NameText.gameObject.SetActive(true);
                    }
                    if (DescriptionText != null)
                    {
                        DescriptionText.gameObject.SetActive(true);
                    }

                    UpdateDescription();
                }
                break;
        }

        // The state is stored after the visuals change, and BuyMissionUnlock reads it to decide
        // whether a purchase completes the mission.
        m_State = state;
    }

    void UpdateDescription()
    {
        // On the first refresh, SetState runs before SetMissionID and SetDescription, so this
        // returns early and SetDescription fills in the text afterwards.
        if ( m_iMissionID == -1 || m_OriginalDescription == null)
            return;

        cMission mission = cMissionManager.GetInstance().GetMissionFromID(m_iMissionID);
        if (mission != null)
        {
            // The template "Do [CurrentCount], [RemainingCount] left", with a current count of 3
            // and a remaining count of 7, becomes "Do 3, 7 left".
            string valToReplace = m_OriginalDescription.Replace("[RemainingCount]", mission.GetRemainingCount().ToString());
            valToReplace = valToReplace.Replace("[CurrentCount]", cMissionManager.GetInstance().GetMissionFromID(m_iMissionID).GetCurrentCount().ToString());
            DescriptionText.SetText(valToReplace);
        }
    }

    void BuyMissionUnlock()
    {
        if (m_State == eMissionItemState.MISSIONITEM_STATE_ACTIVE)
        {
            // The row switches to complete before the manager is told, so a repeated purchase
            // callback finds it no longer active and does not call ForceCompleteMission again. The
            // item's cost is passed along.
            SetState(eMissionItemState.MISSIONITEM_STATE_COMPLETE);
            cMissionManager.GetInstance().ForceCompleteMission(m_iMissionID, GetItemCostAsDouble(m_SoomlaItemID) );
        }
    }
}
