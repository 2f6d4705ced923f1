/*
 * Store item for buying a skip of a single mission offered in a suggested-purchase pop-up. A
 * successful purchase force-completes the mission and then tells the pop-up controller.
 */
using UnityEngine;
using TMPro;
using Soomla.Store;
using ElneRex;

public class cMissionSuggestedItem : cStoreItem
{
    [HideInInspector]
    public int		m_iMissionID;

    //Suggested Mission Controller
    [HideInInspector]
    public cPopupSuggestedPurchase_Mission  m_SuggestedMissionController;

    public void ChangeMissionID(int missionID)
    {
        m_iMissionID = missionID;
        // The store ID comes from the mission's group, so group 12 gives "Mission_Skip_012". The
        // mission must exist for this lookup.
        m_SoomlaItemID = "Mission_Skip_" + cMissionManager.GetInstance().GetMissionFromID(m_iMissionID).GetGroup().ToString("000");
        Refresh();
    }

    public override void OnPurchaseSuccess()
    {
        base.OnPurchaseSuccess();
        // A cost of 0 is passed here, whereas cMissionItem passes the item's cost.
        cMissionManager.GetInstance().ForceCompleteMission(m_iMissionID, 0);

        //Suggested Missions integration
        if (m_SuggestedMissionController != null)
            m_SuggestedMissionController.SuccessfulPurchase();
    }
}
