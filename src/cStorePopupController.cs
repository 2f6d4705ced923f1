using UnityEngine;
using System;

/// <summary>
/// Shows the store's waiting popups. cPopupManager hooks these handlers to the store and social
/// events: a wait popup (cPopupWait) while a market purchase or restore, or a manual Facebook
/// login and the sync it starts, is under way, and the sync popup (cPopupSync) when the store is
/// opened during a sync. The popups are recognised by type as the popup manager registers them.
/// </summary>
public static class cStorePopupController
{
    #region Variables
    private static string m_WaitPopupName = null;
    private static string m_SyncPopupName = null;
    #endregion

    #region Handlers
    public static Action<string> popupAddedAction = PopupAdded;
    public static Action startMarketOperationAction = OpenWaitPopup;
    public static Action endMarketOperationAction = CloseWaitPopup;
    public static Action storeAccessDuringSyncAction = OpenSyncPopup;
    public static Action startOfSyncAction = StartOfSync;
    public static Action endOfSyncAction = EndOfSync;
    public static Action manualFBLoginAction = OpenWaitPopup;
    #endregion

    private static void PopupAdded(string popupName)
    {
        if (cPopupManager.GetInstance() == null)
        {
            return;
        }

        cPopupBase l_Popup = cPopupManager.GetInstance().GetPopup(popupName);
        if (l_Popup is cPopupWait)
        {
            m_WaitPopupName = popupName;
        }
        else if (l_Popup is cPopupSync)
        {
            m_SyncPopupName = popupName;
        }
    }

    private static void OpenWaitPopup()
    {
        OpenPopup(m_WaitPopupName);
    }

    private static void CloseWaitPopup()
    {
        ClosePopup(m_WaitPopupName);
    }

    private static void OpenSyncPopup()
    {
        OpenPopup(m_SyncPopupName);
    }

    private static void StartOfSync()
    {
        Debug.Log("cStorePopupController: store sync started");
    }

    /// <summary>
    /// The end of a sync closes the sync popup and the wait popup of a login that started it.
    /// </summary>
    private static void EndOfSync()
    {
        ClosePopup(m_SyncPopupName);
        ClosePopup(m_WaitPopupName);
    }

    private static void OpenPopup(string popupName)
    {
        if (popupName != null && cPopupManager.GetInstance() != null && !cPopupManager.GetInstance().IsPopupActive(popupName) && !cPopupManager.GetInstance().IsPopupInQueue(popupName))
        {
            cPopupManager.GetInstance().OpenPopup(popupName);
        }
    }

    private static void ClosePopup(string popupName)
    {
        if (popupName != null && cPopupManager.GetInstance() != null)
        {
            // A popup still waiting in the queue is dropped rather than shown late.
            cPopupManager.GetInstance().RemovePopupFromQueue(popupName);
            if (cPopupManager.GetInstance().IsPopupActive(popupName))
            {
                cPopupManager.GetInstance().ClosePopup(popupName);
            }
        }
    }
}
