/*
 * Prompts the player to buy the premium pack and logs whether they bought or ignored it. The popup
 * closes either way, and ignoring also plays the back sound. Logging is skipped only when the
 * topmost overlay page group is showing the "deals" page. With no overlay group, or any other
 * page, the event is sent.
 */
using UnityEngine;

public class cPopupsPremiumPackPrompt : cPopupBase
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
        if(ShouldReportAnalytics() == true)
        {
            // Report analytics that you bought the premium pack
            cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
                "Type", "Premium Pack Prompt",
                "Purchased", "Premium Pack Prompt",
                "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
        }

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        if (ShouldReportAnalytics() == true)
        {
            // Report analytics that you ignored the premium pack purchase
            cAnalyticsManager.GetInstance().LogEvent("Custom Suggested Purchase Popup",
                "Type", "Premium Pack Prompt",
                "Ignored", "Premium Pack Prompt",
                "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
        }

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }

    private bool ShouldReportAnalytics()
    {
        // The first lookup checks that an overlay group exists before its current page is read.
        // The comparison with "deals" is exact and case-sensitive.
        if (cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY) != null)
        {
            string page = cUIManager.GetInstance().GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY).GetCurrentPage();
            if (page == "deals")
            {
                return false;
            }
        }

        return true;
    }
}
