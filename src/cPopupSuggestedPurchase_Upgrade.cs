/*
 * Shows one gadget upgrade, chosen by name, out of a set of child objects. ShowUpgradeType
 * activates and refreshes the entries that match, deactivates the rest and remembers the name for
 * analytics. OnDisable deactivates every entry, so each showing starts with none visible.
 * SuccessfulPurchase only logs and leaves the popup open, while IgnorePurchase logs, plays the
 * back sound and closes the popup.
 */
using UnityEngine;

public class cPopupSuggestedPurchase_Upgrade : cPopupBase
{
    [Tooltip("This is the store upgrade categories in this popup")]
    public GameObject[] m_StoreUpgradeItems;

    /// <summary>
    /// Null until ShowUpgradeType runs; after that it holds the name that was passed in, not an
    /// object's own name.
    /// </summary>
    private string m_CurrentUpgradeType;

    private void OnDisable()
    {
        foreach (GameObject prefab in m_StoreUpgradeItems)
        {
            if (prefab != null && prefab.gameObject != null)
            {
                prefab.gameObject.SetActive(false);
            }
        }
    }

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }
    protected override void UpdateContents()
    {
    }

    public void ShowUpgradeType(string upgradeName)
    {
        foreach (GameObject prefab in m_StoreUpgradeItems)
        {
            if (prefab != null && prefab.gameObject != null)
            {
                // The match ignores case, so "speed" matches an object named "Speed"; every entry
                // that matches is activated.
                if (string.Compare(prefab.gameObject.name, upgradeName, true) == 0)
                {
                    prefab.gameObject.SetActive(true);

                    cStoreItemUpgrade storeUpgrade = prefab.GetComponentInChildren<cStoreItemUpgrade>();
                    if (storeUpgrade != null)
                    {
                        storeUpgrade.Refresh();
                    }
                }
                else
                {
                    prefab.gameObject.SetActive(false);
                }
            }
        }

        // Stored even when no entry matched, so analytics can name an upgrade that was never
        // shown.
        m_CurrentUpgradeType = upgradeName;
    }

    public void SuccessfulPurchase()
    {
        // Report analytics that you bought the gadget
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase", 
            "Type", "Gadget", 
            "Purchased", "Gadget - " + m_CurrentUpgradeType,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());
    }

    public void IgnorePurchase()
    {
        // Report analytics that you ignored the gadget purchase
        cAnalyticsManager.GetInstance().LogEvent("Suggested Purchase",
            "Type", "Gadget",
            "Ignored", "Gadget: " + m_CurrentUpgradeType,
            "Time", cSaveDataComponent_Stats.GetInstance().GetTimePlayedCategory());

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK);

        ClosePopup();
    }
}
