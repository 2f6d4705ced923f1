using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using TMPro;

/// <summary>
/// Base shop entry bound to one store item by m_SoomlaItemID. Refresh re-reads name, price, owned
/// and equipped state from the store, so the entry can be redrawn any number of times.
/// </summary>
public class cStoreItem : MonoBehaviour {

    /// <summary>
    /// Chooses whether equipping or unequipping also spends one unit of the item. NOT_SET spends on
    /// neither.
    /// </summary>
    public enum eEquipableItemBehaviour {

        NOT_SET,
        REDUCE_ON_EQUIP,
        REDUCE_ON_UNEQUIP,
    }

    // Item data
    protected int m_StoreItemIndex = 0;
    protected cStoreCategory m_StoreCategory;

    // Item attributes
    public bool m_ShowWaitPopupOnStartPurchase = true;
    public eEquipableItemBehaviour m_EquipableItemBehaviour = eEquipableItemBehaviour.NOT_SET;

    // Currency Display
    public ElneRex.cFatStoreManager.eCurrencyIconSizes m_CurrencyIconSize = ElneRex.cFatStoreManager.eCurrencyIconSizes.SIZE_64;
    public Image m_CurrencyIcon;
    protected Texture2D m_CurrencyTexture;

    // Displayed Info
    public cTemporaryTextHolder m_NameText;
    public cTemporaryTextHolder m_DescriptionText;
    public cTemporaryTextHolder m_PriceText;
    public cTemporaryTextHolder m_LockedPriceText;

    public cUpgrade3DObject     m_3DObject;

    // Equipping
    protected bool m_AlreadyEquipped = false;
    /// <summary>
    /// Once set to true, this flag is never cleared in this class, so an owned lifetime item keeps
    /// showing as owned for the life of the component.
    /// </summary>
    protected bool m_AlreadyOwnLifetimePurchase = false;

    [Tooltip("If you specify an image here, the price text and currency will be hidden and this image shown. The Already Owned Text will also be ignored")]
    public Image m_AlreadyOwnedImage;

    // Buy Button Holder
    public GameObject m_BuyButtonHolder;

    // Can override default text
    public string m_AlreadyOwnedText = "Purchased";

    // Amount owned
    public TextMeshProUGUI m_AmountOwned;
    public string m_AmountOwnedPrefix = "Items Owned: ";

    // Soomla
    public string m_SoomlaItemID = string.Empty;
    
    // Setup Complete
    protected bool m_SetupComplete = false;

    /// <summary>
    /// Setup purchase listeners.
    /// </summary>
    void Start() {

        // These subscriptions are never removed in this class, so every Start adds another handler
        // for as long as the store events live.
        StoreEvents.OnRestoreTransactionsFinished += RestoreItemsProcessed;
        StoreEvents.OnMarketItemsRefreshFinished += OnRefreshMarketDetails;

        // Watch for highway data syncing - we need to update pricing!
        Soomla.Highway.HighwayEvents.OnMetaDataSyncFinished += syncedComponents => { 
            Refresh();
        };

        if (m_PriceText != null) {
            m_PriceText.SetupAutoCenterComponent();
		}

        if (m_LockedPriceText != null) {
            m_LockedPriceText.SetupAutoCenterComponent();
		}
    }

    /// <summary>
    /// Refreshes the item once the store is ready.
    /// </summary>
    void OnEnable() {

        // Refreshing before the store is initialised would look up items that are not loaded yet.
        // In that case the entry waits for the market refresh or metadata sync events instead.
        if (StoreInfo.Goods != null && ElneRex.cFatStoreManager.GetInstance() != null && ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised()) {
            Refresh();
        }

        // Runs whether or not the refresh ran, so subclasses can reset per-show state here.
        AfterEnable();
    }

    protected virtual void AfterEnable() { }

    /// <summary>
    /// Refres this instance.
    /// </summary>
    public virtual void Refresh() {

        // Ignore the inactive pages
        if (!this.gameObject.activeSelf) {
            return;
        }

        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
            SetupStoreItem();
        }
    }

    /// <summary>
    /// Creates the store item
    /// </summary>
    public virtual void CreateStoreItem(cStoreCategory cat, string itemId, int itemNum) {

        m_StoreCategory = cat;
        m_StoreItemIndex = itemNum;

        CreateStoreItem(itemId);
    }

    /// <summary>
    /// Creates the store item
    /// </summary>
    public virtual void CreateStoreItem(string itemID) {

        // Grab the info
        m_SoomlaItemID = itemID;

        SetupStoreItem();
    }

    /// <summary>
    /// Handles buying the item.
    /// </summary>
    public virtual void PurchaseItem(string itemId) {

        if (!string.IsNullOrEmpty(itemId)) {

            // The cast throws if the ID names an item that cannot be bought, and item is not
            // null-checked, so itemId must name an existing PurchasableVirtualItem.
            PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(itemId);

            // Real-money items go through the market flow. Anything else is treated as bought with
            // in-game currency.
            if (item.PurchaseType is PurchaseWithMarket) {

                ElneRex.cFatStoreManager.GetInstance().StartPurchaseItem(itemId, false, OnPurchaseStart, OnPurchaseSuccess, OnPurchaseFailed);

                return;

            } else {

                ElneRex.cFatStoreManager.GetInstance().QuickPurchaseItem(itemId, OnPurchaseStart, OnPurchaseSuccess, OnPurchaseFailed);

                return;
            }
        }
    }

    /// <summary>
    /// Handles buying the item.
    /// </summary>
    public virtual void PurchaseItem() {
        PurchaseItem(m_SoomlaItemID);
    }

    /// <summary>
    /// Sets up the store item.
    /// </summary>
    protected virtual void SetupStoreItem() {

        SetNameText(GetItemName());
        SetDescriptionText(GetItemDescription());

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

        // Some specific behaviours
        if (item.GetType() == typeof(LifetimeVG)) {

            if (GetItemBalance(m_SoomlaItemID) > 0) {
                m_AlreadyOwnLifetimePurchase = true;
            }

        } else if (item.GetType() == typeof(EquippableVG)) {

            // m_AlreadyEquipped is only ever set to true here. Unequip or IsItemEquipped is what
            // clears it.
            if (ElneRex.cFatStoreManager.GetInstance().IsEquipped(m_SoomlaItemID)) {
                m_AlreadyEquipped = true;
            }
        }

        // Setup based off marketplace items with a potential current cost
        if (item.PurchaseType is PurchaseWithMarket) {

            // Market prices are text strings with no currency icon, so the icon is hidden.
            SetupPricingDisplay(m_SoomlaItemID, false);

            if (!m_AlreadyOwnLifetimePurchase && !m_AlreadyEquipped) {

                string cost = ((PurchaseWithMarket)item.PurchaseType).MarketItem.MarketPriceAndCurrency;
                SetPriceText(cost);
            }

        } else { // Currency type pricing

            SetupPricingDisplay(m_SoomlaItemID);

            if (!m_AlreadyOwnLifetimePurchase && !m_AlreadyEquipped) {

                PurchasableVirtualItem checkItem = (PurchasableVirtualItem)GetVirtualItem(m_SoomlaItemID);

                if (checkItem != null) {
                    // The price is formatted with a thousands separator, for example 12500 becomes
                    // "12,500".
                    int priceAmount = ((PurchaseWithVirtualItem)item.PurchaseType).Amount;
                    SetPriceText(priceAmount.ToString("#,##0"));
                }
            }

            SetAmountOwnedText(GetItemBalance(m_SoomlaItemID));
        }

        SetupCurrencyIcon(m_SoomlaItemID);


        // Setup 3D Object if necessary
        if (m_3DObject != null && m_SetupComplete) {
            // Do not hide the object already showing
            m_3DObject.Setup3DObject(m_SoomlaItemID, false);
        }
    }

    /// <summary>
    /// Returns the currency id
    /// </summary>
    public string GetCurrencyID() {

        VirtualItem item = GetVirtualItem(m_SoomlaItemID);

        if (item is VirtualGood) {

            PurchaseType purchaseType = ((PurchasableVirtualItem)((VirtualGood)item)).PurchaseType;

            if (purchaseType is PurchaseWithMarket) {

                // A real-money good has no in-game currency, so an empty string is returned. Items
                // that are not VirtualGoods also return an empty string.
                return string.Empty;
            }

            return ((PurchaseWithVirtualItem)purchaseType).TargetItemId;
        }

        return string.Empty;
    }

    /// <summary>
    /// Sets up the currency icon.
    /// </summary>
    protected virtual void SetupCurrencyIcon(string itemId) {

        if (!string.IsNullOrEmpty(itemId)) {

            VirtualItem item = GetVirtualItem(itemId);

            if (item is VirtualGood) {

                PurchaseType purchaseType = ((PurchasableVirtualItem)((VirtualGood)item)).PurchaseType;

                // Market-priced goods leave the icon exactly as it was.
                if (purchaseType is PurchaseWithMarket) {
                    return;
                }

                SetupCurrencyIconWithCurrencyId(((PurchaseWithVirtualItem)purchaseType).TargetItemId);

            } else if (item is VirtualCurrency) {

                SetupCurrencyIconWithCurrencyId(itemId);
            }
        }
    }

    /// <summary>
    /// Sets up the currency icon with a known currency ID.
    /// </summary>
    protected virtual void SetupCurrencyIconWithCurrencyId(string currencyId) {

        if (m_CurrencyIcon != null) {
            
            m_CurrencyTexture = ElneRex.cFatStoreManager.GetInstance().GetCurrencyIcon(currencyId, m_CurrencyIconSize);

            // If no texture is found, the previous sprite and its visibility stay as they were.
            if (m_CurrencyTexture != null) {

                ShowCurrencyIcon(true);

                m_CurrencyIcon.sprite = Sprite.Create(m_CurrencyTexture, new Rect(0, 0, m_CurrencyTexture.width, m_CurrencyTexture.height), new Vector2(0.5f, 0.5f));
            }
        }
    }

    /// <summary>
    /// Sets up the pricing display.
    /// </summary>
    protected virtual void SetupPricingDisplay(string itemId, bool showCurrencyIcon = true) {

        // Setup for owned already scenario
        if (m_AlreadyOwnLifetimePurchase || m_AlreadyEquipped) {

            SetPriceText(m_AlreadyOwnedText);

            if (m_AlreadyOwnedImage != null) {

                ShowAlreadyOwnedImage(true);

                ShowPriceText(false);
                ShowCurrencyIcon(false);
                ShowBuyButtonHolder(false);
            }

        } else {

            if (m_AlreadyOwnedImage != null) {
                ShowBuyButtonHolder(true);
                ShowAlreadyOwnedImage(false);
                ShowPriceText(true);
                ShowCurrencyIcon(showCurrencyIcon);
            }
        }
    }

    #region Upgradable Item Specific Code

    /// <summary>
    /// Returns whether this is an upgradable item or not.
    /// </summary>
    public virtual bool IsUpgradableItem() {
        return false;
    }

    /// <summary>
    /// Is the item fully upgraded?
    /// </summary>
    public virtual bool IsItemFullyUpgraded() {
        // Items that cannot be upgraded report that they are fully upgraded, so checks for a
        // further upgrade stop.
        return true;
    }

    #endregion

    #region Cost Related Code

    /// <summary>
    /// Returns an empty string for an unknown ID or an unhandled purchase type.
    /// </summary>
    public virtual string GetItemCost(string itemId) {

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(itemId);

        if (item == null) {
            return string.Empty;
        }

        if (item.PurchaseType is PurchaseWithMarket) {
            return ((PurchaseWithMarket)item.PurchaseType).MarketItem.MarketPriceAndCurrency;
        }

        if (item.PurchaseType is PurchaseWithVirtualItem) {
            return ((PurchaseWithVirtualItem)item.PurchaseType).Amount.ToString("#,##0");
        }

        return string.Empty;
    }

    /// <summary>
    /// Returns 0 for an unknown ID. Market prices and currency amounts come back in different
    /// units.
    /// </summary>
    public virtual double GetItemCostAsDouble(string itemId) {

        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(itemId);

        if (item == null) {
            return 0;
        }

        if (item.PurchaseType is PurchaseWithMarket) {
            return ((PurchaseWithMarket)item.PurchaseType).MarketItem.Price;
        }

        if (item.PurchaseType is PurchaseWithVirtualItem) {
            return ((PurchaseWithVirtualItem)item.PurchaseType).Amount;
        }

        return 0;
    }

	#endregion

	#region Equiping

    /// <summary>
    /// Equip the specified item.
    /// </summary>
    public virtual void Equip(string itemId) {

        if (!string.IsNullOrEmpty(itemId)) {

            // Should the equipping take the item?
            ElneRex.cFatStoreManager.GetInstance().EquipItem(itemId, (m_EquipableItemBehaviour == eEquipableItemBehaviour.REDUCE_ON_EQUIP));
            m_AlreadyEquipped = true;
        }
    }

    /// <summary>
    /// Equip this instance.
    /// </summary>
    public virtual void Equip() {
        Equip(m_SoomlaItemID);
    }

    /// <summary>
    /// Unequips the specified item.
    /// </summary>
    public virtual void Unequip(string itemId) {

        if (!string.IsNullOrEmpty(itemId)) {

            // Should the equipping take the item?
            ElneRex.cFatStoreManager.GetInstance().UnEquipItem(itemId, (m_EquipableItemBehaviour == eEquipableItemBehaviour.REDUCE_ON_UNEQUIP));
            m_AlreadyEquipped = false;
        }
    }

    /// <summary>
    /// Unequips the soomla item.
    /// </summary>
    public virtual void Unequip() {
        Unequip(m_SoomlaItemID);
    }

    /// <summary>
    /// IsItemEquipped this instance.
    /// </summary>
    public virtual bool IsItemEquipped() {

        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {

            // Caches the live equipped state from the store manager so later pricing matches it.
            m_AlreadyEquipped = ElneRex.cFatStoreManager.GetInstance().IsEquipped(m_SoomlaItemID);

            return m_AlreadyEquipped;
        }

        return false;
    }

    /// <summary>
    /// IsItemEquipped the specified item.
    /// </summary>
    public virtual bool IsItemEquipped(string itemId) {

        if (!string.IsNullOrEmpty(itemId)) {

            return ElneRex.cFatStoreManager.GetInstance().IsEquipped(itemId);
        }

        return false;
    }

    #endregion

    #region Purchase Callbacks

    /// <summary>
    /// Called when the player starts to try purchasing
    /// </summary>
    public virtual void OnPurchaseStart() {

        // Show customized popup
        if (m_ShowWaitPopupOnStartPurchase && ElneRex.cFatStoreManager.GetInstance() != null) {

            ElneRex.cFatStoreManager.GetInstance().ShowWaitPopup();
        }
    }

    /// <summary>
    /// Called when the purchase was successful.
    /// </summary>
    public virtual void OnPurchaseSuccess() {

        // Close the popup if not null
        if (m_ShowWaitPopupOnStartPurchase && ElneRex.cFatStoreManager.GetInstance() != null) {

            ElneRex.cFatStoreManager.GetInstance().CloseWaitPopup();
        }

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_PURCHASE);

        // Refresh the item
        Refresh();
    }

    /// <summary>
    /// Called if the purchase process fails.
    /// </summary>
    public virtual void OnPurchaseFailed() {

        // Close the popup if not null
        if (m_ShowWaitPopupOnStartPurchase  && ElneRex.cFatStoreManager.GetInstance() != null) {

            ElneRex.cFatStoreManager.GetInstance().CloseWaitPopup();
        }

        // Refresh the item
        Refresh();

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);
    }

    /// <summary>
    /// Checks to see if the non comsumable purchases have been restored
    /// </summary>
    public virtual void RestoreItemsProcessed(bool success) {

        // We want to update if we restored non consumables for nagging of previously unlocked items
        if (success) {

            if (gameObject.activeInHierarchy) {

                if (!string.IsNullOrEmpty(m_SoomlaItemID)) {

                    if (StoreInfo.GetItemByItemId(m_SoomlaItemID) is LifetimeVG) {
                        Refresh();
                    }
                }            
            }
        }
    }

    #endregion
    
	#region General Stuff

    /// <summary>
    /// Gets the item with the specified ID.
    /// </summary>
    /// <returns>The virtual item with specified ID.</returns>
    /// <param name="itemId">Item ID.</param>
    public VirtualItem GetVirtualItem(string itemId) {

        return StoreInfo.GetItemByItemId(itemId);
    }

    /// <summary>
    /// Gets the item balance.
    /// </summary>
    /// <returns>The item balance.</returns>
    public int GetItemBalance(string itemId) {

        return ElneRex.cFatStoreManager.GetInstance().GetItemBalance(itemId);
    }

    /// <summary>
    /// Gets the name of the item.
    /// </summary>
    public virtual string GetItemName() {

        // An unknown ID shows the exception message instead of a name, rather than throwing.
        try {
            return StoreInfo.GetItemByItemId(m_SoomlaItemID).Name;

        } catch (VirtualItemNotFoundException e) {
            return (e.Message);
        }		
    }

    /// <summary>
    /// Gets the description of the item.
    /// </summary>
    public virtual string GetItemDescription() {

        try {
            return StoreInfo.GetItemByItemId(m_SoomlaItemID).Description;

        } catch (VirtualItemNotFoundException e) {
            return (e.Message);
        }
    }

	#endregion

    #region UI Stuff

    protected virtual void SetNameText(string name) {

        if (m_NameText != null) {
            m_NameText.text = name;
        }    
    }

    protected virtual void SetDescriptionText(string description) {

        if (m_DescriptionText != null && m_DescriptionText.m_TextMeshPro != null) {
            m_DescriptionText.text = description;
        }
    }

    protected virtual void SetPriceText(string priceText) {

        if (m_PriceText != null && m_PriceText.m_TextMeshPro != null) {
            m_PriceText.text = priceText;
        }

        SetLockedPriceText(priceText);
    }

    protected virtual void ShowPriceText(bool show) {

        if (m_PriceText != null && m_PriceText.m_TextMeshPro != null) {
            m_PriceText.m_TextMeshPro.gameObject.SetActive(show);
        }
    }

    protected virtual void SetLockedPriceText(string priceText) {

        if (m_LockedPriceText != null && m_LockedPriceText.m_TextMeshPro != null) {
            m_LockedPriceText.text = priceText;
        }
    }

    protected virtual void ShowLockedPriceText(bool show) {

        if (m_LockedPriceText != null && m_LockedPriceText.m_TextMeshPro != null) {
            m_LockedPriceText.m_TextMeshPro.gameObject.SetActive(show);
        }
    }

    protected virtual void SetAmountOwnedText(int numOwned) {

        if (m_AmountOwned != null) {
            // For example, 1500 is shown as the prefix followed by "1,500".
            m_AmountOwned.text = m_AmountOwnedPrefix + numOwned.ToString("#,##0");
        }
    }

    protected virtual void ShowAmountOwnedText(bool show) {

        if (m_AmountOwned != null) {
            m_AmountOwned.gameObject.SetActive(show);
        }
    }

    protected virtual void ShowCurrencyIcon(bool show) {

        if (m_CurrencyIcon != null) {
            m_CurrencyIcon.gameObject.SetActive(show);
        }
    }

    protected virtual void ShowAlreadyOwnedImage(bool show) {

        if (m_AlreadyOwnedImage != null) {
            m_AlreadyOwnedImage.gameObject.SetActive(show);
        }
    }

    protected virtual void ShowBuyButtonHolder(bool show) {

        if (m_BuyButtonHolder != null) {
            m_BuyButtonHolder.SetActive(show);
        }
    }

    #endregion

    #region Market Related Stuff

    /// <summary>
    /// Called when the market items have been requested on init.
    /// </summary>
    protected virtual void OnRefreshMarketDetails(List<MarketItem> items) {

        Refresh();
    }

    #endregion
}
