/*
 * Suggests a random character for the player to buy and reports the choice to analytics.
 * UpdateContents picks a runner and, if the store item has no controller yet, sets this popup as
 * its controller. It then points the store item at that runner's item ID and shows the runner on
 * the 3D character. BuyCharacter hands off to the store item, or falls back to IgnorePurchase when
 * none is assigned. Both outcome handlers log the runner last shown and close the popup.
 */
using UnityEngine;

public class cPopupSuggestedPurchase_Character : cPopupBase
{
    public c3DMenuCharacter m_3DMenuCharacter;
    public cCharacterSuggestionItem m_StoreItem;
    /// <summary>
    /// Set by every UpdateContents and read by both analytics events, so they always name the
    /// runner currently on screen.
    /// </summary>
    private cCharacterManager.eRunner m_CurrentRunner;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }
    protected override void UpdateContents()
    {
        m_CurrentRunner = cCharacterManager.GetInstance().GetRandomCharacterToBuy();

        // Only an empty controller slot is filled; a controller that is already set is left as it
        // is.
        if(m_StoreItem.m_SuggestedCharacterController == null)
        {
            m_StoreItem.m_SuggestedCharacterController = this;
        }
        // The runner enum value indexes m_CharacterItemIDs, so that list's order must match the
        // enum's order.
        m_StoreItem.ChangeSoomlaID(cCharacterManager.GetInstance().m_CharacterItemIDs[(int)m_CurrentRunner]);

        if(m_3DMenuCharacter != null)
        {
            m_3DMenuCharacter.ChangeCharacter((int)m_CurrentRunner, true);
        }
    }

    public void BuyCharacter()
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
        // Report analytics that you bought character
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Character",
            "Purchased", "Character - " + m_CurrentRunner.ToString(),
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        ClosePopup();
    }

    public void IgnorePurchase()
    {
        // Report analytics that you ignored character purchase
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Character",
            "Ignored", "Character - " + m_CurrentRunner.ToString(),
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }
}
