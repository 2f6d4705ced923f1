/*
 * Offers the double agent special item and needs no per-show content, so UpdateContents is empty
 * and SetupPopup always returns true. Both handlers log the choice with the play-time category and
 * close the popup. Only the ignore path also plays the back sound.
 */
using UnityEngine;

public class cPopupSuggestedPurchase_DoubleAgent : cPopupBase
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
        // Report analytics that you bought the double agent
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Special Item",
            "Purchased", "Special Item - Double Agent",
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        // Report analytics that you ignored the double agent purchase
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Special Item",
            "Ignored", "Special Item - Double Agent",
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }
}
