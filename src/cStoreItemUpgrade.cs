using UnityEngine;
using ElneRex;
using Soomla.Store;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Store item for a chain of upgrades: shows the next upgrade's name, price and pips, or a fully
/// upgraded state at the end of the chain.
/// </summary>
public class cStoreItemUpgrade : cStoreItem
{
	protected string m_VirtualUpgradeId = string.Empty;
	protected const bool m_CheckForUpgrades = true;
	protected int m_CurrentUpgradeLevel;

    public cTemporaryTextHolder m_UpgradeLevel;

    [Tooltip("Sub Level upgrades are used to define how many 'pips' it takes to get to the next major upgrade.")]
    public Image[] m_UpgradePips;

    public GameObject m_LockedButtonText;

    public GameObject m_LockedIcon;

    public UnityEngine.Events.UnityEvent m_Action_OnSuccess;

    public GameObject m_NewBanner;

    private float m_RefreshTimer;

    private List<cUITextMeshProCenter> m_TextMeshProCenterComponent = new List<cUITextMeshProCenter>();

    public string m_FullyUpgradedText = "Fully Upgraded";

    /// <summary>
    /// Re-reads store state every 2 seconds so balances changed elsewhere show up without an
    /// explicit refresh.
    /// </summary>
    void Update()
    {
        m_RefreshTimer += Time.deltaTime;

        if (m_RefreshTimer >= 2.0f)
        {
            m_RefreshTimer = 0.0f;
            Refresh();
        }
    }

    protected override void AfterEnable()
    {
        // Starting at 1.5 of the 2 second interval makes the first refresh land about 0.5 seconds
        // after enabling.
        m_RefreshTimer = 1.5f; // Refresh soon after enabling
    }

    public override void CreateStoreItem(string itemId)
    {
        base.CreateStoreItem(itemId);

        // Find all Text Mesh Pro Center Components
        m_TextMeshProCenterComponent.AddRange(GetComponentsInChildren<cUITextMeshProCenter>());
    }

    public override void Refresh()
    {
        // Inactive items skip the refresh, including the always-have-item rule and the text
        // re-centering.
        if (!gameObject.activeSelf)
        {
            return;
        }

        // ^^ Return if item not active

        GiveBaseItem();
        
        base.Refresh();

        // Text changed by the base refresh needs the centering components marked dirty to lay out
        // again.
        for (int i = 0, m = m_TextMeshProCenterComponent.Count; i < m; i++)
        {
            m_TextMeshProCenterComponent[i].SetDirty();
        }
    }

    private void GiveBaseItem()
    {
        // Only the first item should give you the base item, otherwise the base item will
        // get the next items cost and won't give the item to the player 
        if (m_StoreItemIndex == 0)
        {
            cFatStoreManager.GetInstance().AddRule_alwaysHaveItem(m_SoomlaItemID, "Setting up Upgradable items");
        }
    }

    public void RefreshUpgradePips()
    {
        // Pips below the current level are shown; e.g. level 2 with 5 pips enables the first two
        // and hides the other three.
        int rank = m_CurrentUpgradeLevel;
        int i = 0;
        foreach (Image pip in m_UpgradePips)
        {
            if ( i < rank)
            {
                pip.enabled = true;
            }
            else
            {
                pip.enabled = false;
            }
            i++;
        }

        UpdateNewBanner();
    }

    protected override void SetupStoreItem()
    {
        string nameString = string.Empty;
        string descriptionString = string.Empty;
        bool isFullyUpgraded = false;

        GiveBaseItem();
        
        nameString = GetVirtualItem(m_SoomlaItemID).Name;
        descriptionString = GetVirtualItem(m_SoomlaItemID).Description;

        // Chooses which id gets priced and bought: the base item when unowned, the first upgrade
        // when the base is owned but no upgrade is, else the next upgrade after the current one.
        m_VirtualUpgradeId = cFatStoreManager.GetInstance().GetVirtualGoodCurrentUpgrade(m_SoomlaItemID);

        if (string.IsNullOrEmpty(m_VirtualUpgradeId))
        {
            if (GetItemBalance(m_SoomlaItemID) == 0) // player does not have the original item
            {
                m_VirtualUpgradeId = m_SoomlaItemID;
            }
            else // we still have not found an upgrade, so get the first one in the chain
            {
                m_VirtualUpgradeId = StoreInfo.GetFirstUpgradeForVirtualGood(m_SoomlaItemID).ItemId;
            }
        }
        else
        {
            // Run a check to see if the current upgrade is the max upgrade. If it is non clickable will show.
            UpgradeVG currentUpgrade = (UpgradeVG)StoreInfo.GetItemByItemId(m_VirtualUpgradeId);
            string nextItemId = currentUpgrade.NextItemId;

            // At the last upgrade there is no next id, so the current upgrade stays selected and
            // the fully upgraded check below decides the display.
            if (!string.IsNullOrEmpty(nextItemId))
            {
                UpgradeVG nextUpgrade = (UpgradeVG)StoreInfo.GetItemByItemId(nextItemId);

                if (nextUpgrade != null)
                {
                    m_VirtualUpgradeId = nextItemId;
                }
            }
        }

        if (!string.IsNullOrEmpty(m_VirtualUpgradeId))
        {
            nameString = StoreInfo.GetItemByItemId(m_VirtualUpgradeId).Name;
            descriptionString = StoreInfo.GetItemByItemId(m_VirtualUpgradeId).Description;
            m_CurrentUpgradeLevel = cFatStoreManager.GetInstance().GetVirtualGoodUpgradeLevel(m_SoomlaItemID);

            if (cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded(m_SoomlaItemID))
            {
                isFullyUpgraded = true;
            }

            RefreshUpgradePips();
        }

        SetNameText(nameString);
        SetDescriptionText(descriptionString);

        if (isFullyUpgraded)
        {
            ShowLockedText(false);
            ShowLockedIcon(true);
            SetPriceText(m_FullyUpgradedText);
            ShowCurrencyIcon(false);

            if (m_AlreadyOwnedImage != null) // Certain stores might not have this so recheck. 
            {
                ShowAlreadyOwnedImage(true);
                ShowPriceText(false);
                ShowBuyButtonHolder(false);
            }
        }
        else
        {
            if (m_AlreadyOwnedImage != null) // Certain stores might not have this so recheck. 
            {
                ShowBuyButtonHolder(true);
                ShowAlreadyOwnedImage(false);
                ShowLockedText(false);
                ShowLockedIcon(false);
                ShowPriceText(true);
            }

            // Upgrade ids are priced from their own virtual item cost; the base item falls back to
            // its regular cost, e.g. 1500 shows as "1,500".
            if (GetVirtualItem(m_VirtualUpgradeId) is UpgradeVG
                && m_SoomlaItemID != m_VirtualUpgradeId)
            {
                UpgradeVG upgradeToPurchase = (UpgradeVG)StoreInfo.GetItemByItemId(m_VirtualUpgradeId);
                int itemCost = ((PurchaseWithVirtualItem)upgradeToPurchase.PurchaseType).Amount;

                SetPriceText(itemCost.ToString("#,##0"));
                SetupCurrencyIcon(m_VirtualUpgradeId);
            }
            else
            {
                SetPriceText(GetItemCost(m_SoomlaItemID));
                SetupCurrencyIcon(m_SoomlaItemID);
            }
        }

        m_SetupComplete = true;
        // Only runs after setup is marked complete, so the 3D preview is always built from the
        // item that was just configured.
        if (m_3DObject != null && m_SetupComplete)
        {
            m_3DObject.Setup3DObject(m_SoomlaItemID, false);
        }
    }

    private void ShowLockedText(bool status)
    {
    }

    private void ShowLockedIcon(bool status)
    {
        if (m_LockedIcon != null)
        {
            m_LockedIcon.SetActive(status);
        }
    }

    public override void PurchaseItem()
    {
        // Buys the selected upgrade id, not the base item id, so each press advances one step
        // along the chain.
        cFatStoreManager.GetInstance().StartPurchaseItem(m_VirtualUpgradeId, false, OnPurchaseStart, OnPurchaseSuccess, OnPurchaseFailed);
    }

    public override bool IsUpgradableItem()
    {
        return true;
    }

    public override bool IsItemFullyUpgraded()
    {
        if (!string.IsNullOrEmpty(m_SoomlaItemID))
        {
            return cFatStoreManager.GetInstance().IsVirtualGoodFullyUpgraded(m_SoomlaItemID);
        }

        return false;
    }

    /// <summary>
    /// This will purchase all upgrades for free and stopping at the max level.
    /// </summary>
    public void FullyUpgradeForFree()
    {
        if (!string.IsNullOrEmpty(m_SoomlaItemID))
        {
            cFatStoreManager.GetInstance().FullyUpgradeVirtualGood(m_SoomlaItemID, true);
        }
    }

    /// <summary>
    /// Refreshes before the boost and mission updates so they see the new upgrade level.
    /// </summary>
    public override void OnPurchaseSuccess()
    {
        base.OnPurchaseSuccess();

        Refresh();

        // Update UI element for Boosts
        if (cGameManager.GetInstance().m_BoostsManager != null)
        {
            cGameManager.GetInstance().m_BoostsManager.UpdateBoostUpgrades();
        }

        // check to see whether we've done something for a mission
        if (cMissionManager.GetInstance())
        {
            cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_UPGRADE_A_GADGET);
            cMissionManager.GetInstance().CheckGadgetMissions();
        }

        m_Action_OnSuccess.Invoke();
    }

    /// <summary>
    /// The code determines the banner based off the current upgrade level. This will update the banner when purchased.
    /// </summary>
    public void UpdateNewBanner()
    {
        // The banner is only hidden, never re-shown here, once any upgrade level has been reached.
        if (m_NewBanner != null && m_CurrentUpgradeLevel > 0)
        {
            m_NewBanner.SetActive(false);
        }
    }
}
