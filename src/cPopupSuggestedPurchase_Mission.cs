/*
 * Suggests paying to skip one of the player's active missions. UpdateContents picks a random
 * active mission and, if the store item has no controller yet, registers this popup as its
 * controller. It then passes the mission ID to the store item and fills the title and description.
 * BuyMission hands off to the store item, or falls back to IgnorePurchase when none is assigned.
 * Both analytics handlers report the stored mission ID and close the popup.
 */
using UnityEngine;
using TMPro;

public class cPopupSuggestedPurchase_Mission : cPopupBase
{
    public cMissionSuggestedItem m_StoreItem;
    public TextMeshProUGUI m_MissionTitle;
    public TextMeshProUGUI m_MissionDescription;

    /// <summary>
    /// Stays -1 until a mission has been shown; a later update that finds no mission leaves the
    /// previous value, so analytics report -1 or the earlier mission.
    /// </summary>
    private int m_MissionID = -1;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }
    protected override void UpdateContents()
    {
        cMission mission = cMissionManager.GetInstance().GetRandomActiveMission();
        // Returning here also leaves the store item and both labels showing whatever they held
        // before.
        if(mission == null)
        {
            // You should never trigger this popup if there are no active missions, so this should never happen
            return;
        }

        if (m_StoreItem.m_SuggestedMissionController == null)
        {
            m_StoreItem.m_SuggestedMissionController = this;
        }
        m_MissionID = mission.GetID();
        m_StoreItem.ChangeMissionID(m_MissionID);
        if (m_MissionTitle)
        {
            m_MissionTitle.SetText(mission.GetName(), 0);
        }
        if (m_MissionDescription)
        {
            // Placeholder tokens become live counts; the mission is looked up again by ID to read
            // them. For example, with 3 remaining, "[RemainingCount] left" becomes "3 left".
            string description = mission.GetDescription().Replace("[RemainingCount]", cMissionManager.GetInstance().GetMissionFromID(mission.GetID()).GetRemainingCount().ToString());
            description = description.Replace("[CurrentCount]", cMissionManager.GetInstance().GetMissionFromID(mission.GetID()).GetCurrentCount().ToString());
            m_MissionDescription.SetText(description, 0);
        }
    }

    public void BuyMission()
    {
        if (m_StoreItem)
        {
            m_StoreItem.PurchaseItem();
        }
        else
        {
            IgnorePurchase();
        }
    }

    public void SuccessfulPurchase()
    {
        // Report analytics that you bought the mission skip
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Mission Skip",
            "Purchased", "Mission - " + m_MissionID.ToString(),
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        // Report analytics that you ignored the mission skip purchase
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Mission Skip",
            "Ignored", "Mission - " + m_MissionID.ToString(),
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }
}
