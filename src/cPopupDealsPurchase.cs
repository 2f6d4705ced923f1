/*
 * Shows the deal chosen by cDealsManager by passing its item ID to a child cDealsItem and
 * refreshing it. SetupPopup finds that child when it is not assigned.
 */
using UnityEngine;

public class cPopupDealsPurchase : cPopupBase
{
    public cDealsItem m_DealsItem = null;

    private string m_SoomlaItemID = string.Empty;

    public override bool SetupPopup()
    {
        if (m_DealsItem == null)
        {
            m_DealsItem = GetComponentInChildren<cDealsItem>();
        }
        UpdateContents();
        return true;
    }

    protected override void UpdateContents()
    {
        m_SoomlaItemID = cDealsManager.GetInstance().GetItemIDForPresentation();
        m_DealsItem.m_SoomlaItemID = m_SoomlaItemID;
        m_DealsItem.Refresh();
    }
}
