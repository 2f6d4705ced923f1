/*
 * Shows the suggested-purchase manager's current suggestion as text in one label, refreshed on
 * setup and skipped when no label is assigned.
 */
using UnityEngine;

using TMPro;

public class cPopupSuggestedPurchase_Placeholder : cPopupBase
{
    public TextMeshProUGUI m_PlaceholderType;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }
    protected override void UpdateContents()
    {
        if(m_PlaceholderType != null)
        {
            m_PlaceholderType.text = cSuggestedPurchaseManager.GetInstance().GetSuggestedPurchaseAsString();
        }
    }
}
