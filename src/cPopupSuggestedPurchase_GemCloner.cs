/*
 * Offers the gem cloner special item with no per-show content, so setup does nothing but always
 * succeeds. Buying or ignoring logs an event with the play-time category and then closes the
 * popup. Ignoring also plays the back sound first.
 */
using UnityEngine;

public class cPopupSuggestedPurchase_GemCloner : cPopupBase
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
        // Report analytics that you bought the gem cloner
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Special Item",
            "Purchased", "Special Item - Gem Cloner",
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        // Report analytics that you ignored the gem cloner purchase
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Special Item",
            "Ignored", "Special Item - Gem Cloner",
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }
}
