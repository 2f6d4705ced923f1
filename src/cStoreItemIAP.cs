using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using TMPro;

/// <summary>
/// Entry for an in-app purchase, with an icon image. It can also sit inside the "not enough gems"
/// popup.
/// </summary>
public class cStoreItemIAP : cStoreItem {

    protected Texture2D m_IAPTexture;


    public RawImage m_IAPImage;

    private cPopupNotEnoughGems m_NotEnoughCurrencyPopup;

    /// <summary>
    /// Rebuilds the entry every time it is shown, in addition to the base refresh.
    /// </summary>
    protected override void AfterEnable() {
        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
            CreateStoreItem(m_SoomlaItemID);
        }
    }

    /// <summary>
    /// Creates the store item
    /// </summary>
    public override void CreateStoreItem(string itemId) {
        
        base.CreateStoreItem(itemId);
        SetupIAPImage();

        // Fix incase it does not display correctly the first time
        PurchasableVirtualItem item = (PurchasableVirtualItem)GetVirtualItem(itemId);

        if (item != null) {

            // Only currency packs get the icon from the currency they grant. The parameter of this
            // override is used as a currency ID directly.
            if (item.GetType() == typeof(VirtualCurrencyPack)) { // VirtualGoods have currency icons under "Pricing" field
                SetupCurrencyIcon(((VirtualCurrencyPack)item).CurrencyItemId);
            }
        }
    }

    /// <summary>
    /// Sets up the iap image.
    /// </summary>
    protected void SetupIAPImage() {

        if (!string.IsNullOrEmpty(m_SoomlaItemID) && m_IAPImage != null) {

            m_IAPImage.texture = ElneRex.cFatStoreManager.GetInstance().GetIAPIcon(m_SoomlaItemID);
        }
    }

    /// <summary>
    /// Sets up the currency icon.
    /// </summary>
    protected override void SetupCurrencyIcon(string currencyId) {

        if (m_CurrencyIcon != null) {
            
            // A new sprite is made only when the texture has changed, so the same one is not
            // recreated on every refresh.
            if (m_CurrencyTexture != ElneRex.cFatStoreManager.GetInstance().GetCurrencyIcon(currencyId, m_CurrencyIconSize)) {

                m_CurrencyTexture = ElneRex.cFatStoreManager.GetInstance().GetCurrencyIcon(currencyId, m_CurrencyIconSize);

                if (m_CurrencyTexture != null) {

                    ShowCurrencyIcon(true);

                    m_CurrencyIcon.sprite = Sprite.Create(m_CurrencyTexture, new Rect(0, 0, m_CurrencyTexture.width, m_CurrencyTexture.height), new Vector2(0.5f, 0.5f));
                }
            }
        }
    }

    /// <summary>
    /// Marks this store item as being in the Not Enough Currency Popup.
    /// </summary>
    public void SetItemIsInNotEnoughCurrencyPopup(cPopupNotEnoughGems notEnoughCurrencyPopup) {
        // Holds the popup so that a successful purchase can tell it which item was bought. Passing
        // null detaches it.
        m_NotEnoughCurrencyPopup = notEnoughCurrencyPopup;
    }

    #region Purchase Callback Overrides

    /// <summary>
    /// Called when the purchase was successful.
    /// </summary>
    public override void OnPurchaseSuccess() {

        // The base method runs first, so the wait popup closes and balances are redrawn before the
        // popup is told.
        base.OnPurchaseSuccess();

        if (m_NotEnoughCurrencyPopup != null) {
            m_NotEnoughCurrencyPopup.PlayerPurchasedItemInPopup(m_SoomlaItemID);
        }
    }
    #endregion
}
