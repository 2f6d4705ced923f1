/*
 * Prompts the player to buy the starter pack and logs whether they bought or ignored it, closing
 * the popup either way. Ignoring also plays the back sound. Each event is labelled with where the
 * prompt appeared: the deals page, another overlay page, or the main hub when no overlay is open.
 * That label is used both as the event type and as the purchased or ignored value.
 */
using UnityEngine;

public class cPopupsStarterPackPrompt : cPopupBase
{
    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }

    protected override void UpdateContents()
    {
    }

    public void SuccessfulPurchase()
    {
        string analyticsLocation = GetAnalyticsLocation();

        // Report analytics that you bought the starter pack
        cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
            "Type", analyticsLocation,
            "Purchased", analyticsLocation,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        string analyticsLocation = GetAnalyticsLocation();

        // Report analytics that you ignored the starter pack purchase
        cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
            "Type", analyticsLocation,
            "Ignored", analyticsLocation,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }

    private string GetAnalyticsLocation()
    {
        // There are three outcomes. No overlay group gives the main hub label; an overlay on
        // "deals" gives the deals label; an overlay on any other page gives the store label.
        if(cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY) != null)
        {
            string page = cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY).GetCurrentPage();
            if(page == "deals")
            {
                return "Starter Pack Prompt - Deals Page";
            }
            else
            {
                return "Starter Pack Prompt - Store";
            }
        }
        else
        {
            return "Starter Pack Prompt - Main Hub";
        }
    }
}
