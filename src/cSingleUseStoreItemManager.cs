/*
 * Refreshes the single-use store entries, namely drone, mystery box, multiplier and airdrop. It
 * also clears the "new" banners on the drone and mystery box entries. Any slot left unassigned is
 * skipped.
 */
using UnityEngine;

public class cSingleUseStoreItemManager : MonoBehaviour
{
    public cDroneStoreItem m_DroneItem;
    public cMysteryBoxStoreItem m_MysteryBoxItem;
    public cStoreItem m_MultiplierItem;
    public cStoreItem m_AirdropItem;

	/// <summary>
	/// After a mystery reward is dismissed, RefreshItems runs so the entries reflect the changed
	/// state.
	/// </summary>
	public void Start()
    {
        cMysteryBoxManager.OnMysteryRewardDismissed += RefreshItems;
    }

    /// <summary>
    /// Passes false to each entry's banner update, and only the drone and mystery box entries take
    /// part.
    /// </summary>
    public void CheckNewBanners()
    {
        if (m_DroneItem != null)
            m_DroneItem.UpdateNewBanner(false);

        if (m_MysteryBoxItem != null)
            m_MysteryBoxItem.UpdateNewBanner(false);
    }

    /// <summary>
    /// Has no effect beyond the entries that are assigned; each one refreshes itself independently.
    /// </summary>
    public void RefreshItems()
    {
        if (m_DroneItem != null)
            m_DroneItem.Refresh();

        if (m_MysteryBoxItem != null)
            m_MysteryBoxItem.Refresh();
        
        if (m_MultiplierItem != null)
            m_MultiplierItem.Refresh();
        
        if (m_AirdropItem != null)
            m_AirdropItem.Refresh();
    }
}
