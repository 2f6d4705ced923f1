/*
 * Store button for a deal, built on cStoreItem. It looks up its deal entry by item ID, hides
 * itself when a timed deal is invalid or expired, and fills in the icons and the countdown. The
 * button either buys directly through the base purchase or hands its ID to the deals manager and
 * raises the info-popup event. After a successful purchase it awards the deal items and requests a
 * refresh. OnDisable drops the deal link, and for generic purchase templates it also clears the ID
 * so the next use can assign a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

public class cDealsItem : cStoreItem {

    /// <summary>
    /// Decides whether a press buys the deal or opens its info popup.
    /// </summary>
    public enum eButtonAction {
        SHOW_INFO_POPUP = 0,
        PURCHASE,
    }

    [Tooltip("If this is a generic popup template used by more than one deal, do not retain the ID. If this is a specific popup for a specific deal (like the starter pack prompt), retain the ID")]
    public bool m_RetainSoomlaID = false;
    public eButtonAction m_ButtonAction = eButtonAction.SHOW_INFO_POPUP;
    public TextMeshProUGUI m_TimerText = null;
    cDealsManager.cDealsManagerItem m_DealsItem = null;
    public LayoutGroup m_IconLayout = null;
    public GameObject m_TimerContainer = null;

    [Tooltip("Note that this is only applicable for popups")]
    public bool m_ShowSeconds = false;

    public UnityEvent m_ShowInfoPopupAction;
    public UnityEvent m_OnCompletedPurchase;

    string m_TimerString = string.Empty;

    /// <summary>
    /// Set in Awake when any parent has a cPopupBase, and passed to the timer formatting.
    /// </summary>
    bool m_ParentIsPopup = false;

    // Use this for initialization
    void Awake() {
        if (this.GetComponentInParent<cPopupBase>()) {
            m_ParentIsPopup = true;
        }
    }

    /// <summary>
    /// Clears the deal link so the next enable looks the deal up again, and clears the ID only for
    /// purchase buttons that do not retain it.
    /// </summary>
    void OnDisable() {
        m_DealsItem = null;
        if (m_ButtonAction == eButtonAction.PURCHASE && !m_RetainSoomlaID) {
            m_SoomlaItemID = string.Empty;
        }

        m_AlreadyEquipped = false;
        m_AlreadyOwnLifetimePurchase = false;
    }

    // Update is called once per frame
    void Update() {
        if (m_DealsItem != null) {

            // The request flag is cleared before Refresh, so each request refreshes the button
            // once.
            if (m_DealsItem.HasRefreshBeenRequested()) {
                m_DealsItem.RequestRefresh(false);
                Refresh();
            }

            if (m_TimerText != null) {
                if (m_DealsItem.m_DealType == cDealsManager.eDealType.DEAL_TIMED) {
                    m_DealsItem.UpdateTimeRemaining(ref m_TimerString, false, m_ParentIsPopup, m_ShowSeconds);
                    // The text is rewritten only when it changes, and the expiry check runs only
                    // on such a change.
                    if (string.Compare(m_TimerString, m_TimerText.text) != 0) {
                        m_TimerText.text = m_TimerString;

                        if (m_DealsItem.GetTimeRemaining() <= 0 || !m_DealsItem.IsDealValid()) {
                            gameObject.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    public void SetupFromDealsManager() {
        if (cDealsManager.GetInstance() == null) {
            Debug.LogError("DealsManager can not be found!");
            return;
        }

        // The lookup runs only when there is an ID and no deal is linked yet.
        if (!string.IsNullOrEmpty(m_SoomlaItemID) && m_DealsItem == null) {
            m_DealsItem = cDealsManager.GetInstance().GetDealItem(m_SoomlaItemID);
        }

        if (m_DealsItem != null) {
            if (m_DealsItem.m_DealType == cDealsManager.eDealType.DEAL_TIMED && !m_DealsItem.IsDealValid()) {
                gameObject.SetActive(false);
                return;
            }

            if (m_TimerContainer != null) {
                m_TimerContainer.SetActive(m_DealsItem.m_DealType == cDealsManager.eDealType.DEAL_TIMED);
            }
        }

        // Sprites fill the children in order. When a child has no Image, the exception is
        // swallowed and the index stays put, so the next sprite retries that same child. Children
        // past the last one filled are hidden.
        if (m_IconLayout != null && m_DealsItem != null) {
            int index = 0;
            foreach (Sprite sprite in m_DealsItem.m_Icons) {
                m_IconLayout.transform.GetChild(index).gameObject.SetActive(true);
                try {
                    m_IconLayout.transform.GetChild(index).GetComponent<Image>().sprite = sprite;
                    index++;
                } catch {
                }
            }

            for (int i = index; i < m_IconLayout.transform.childCount; i++) {
                m_IconLayout.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Links the deal first, since SetupFromDealsManager may hide the button, and then sets up the
    /// store item only if an ID is set.
    /// </summary>
    public override void Refresh() {
        if (m_DealsItem == null) {
            SetupFromDealsManager();
        }

        if (!string.IsNullOrEmpty(m_SoomlaItemID)) {
            SetupStoreItem();
        }
    }

    /// <summary>
    /// Non-purchase buttons play the press sound, store the ID for the popup and raise the
    /// info-popup event.
    /// </summary>
    public override void PurchaseItem() {
        if (m_ButtonAction == eButtonAction.PURCHASE) {
            base.PurchaseItem();
        } else {
            cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS);

            // we want to play a custom popup so set the id for presentation and then signal to show the popup
            cDealsManager.GetInstance().SetItemIDForPresentation(m_SoomlaItemID);
            m_ShowInfoPopupAction.Invoke();
        }
    }

    /// <summary>
    /// The base handling always runs first; the deal items are awarded only when a deal with an
    /// item list is linked.
    /// </summary>
    public override void OnPurchaseSuccess() {
        base.OnPurchaseSuccess();
        if (m_DealsItem == null) {
            return;
        }

        if (m_DealsItem.m_DealItems == null) {
            return;
        }

        cDealsManager.GetInstance().AwardDealItems(m_DealsItem, false);

        if (m_ButtonAction == eButtonAction.PURCHASE) {
            m_DealsItem.RequestRefresh(true);
            m_OnCompletedPurchase.Invoke();
        }
    }
}
