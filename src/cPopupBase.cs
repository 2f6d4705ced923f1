/*
 * Base for popups tracked by cPopupManager; subclasses fill in SetupPopup and may override
 * UpdateContents, UpdatePopup and Cleanup. OpenPopup refreshes the contents, then moves to showing
 * (playing the open clip) or straight to shown. ClosePopup moves to closing (playing the close
 * clip) or straight to inactive. Each fires its matching UnityEvent and a transition sound. Update
 * advances showing to shown when the open clip stops, and finishes a close by leaving the
 * manager's active list, calling Cleanup and deactivating the object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public abstract class cPopupBase : MonoBehaviour
{
    public enum ePopupState
    {
        POPUP_INACTIVE,
        POPUP_SHOWING,
        POPUP_SHOWN,
        POPUP_CLOSING
    };

    public string m_Title = string.Empty;
    public bool m_ShowOverOtherPopups = false;

    public bool m_AllowMultipleQueueItems = true;
    public string m_OpenAnimationName = "PopupIn";
    public string m_CloseAnimationName = "PopupOut";

    /// <summary>
    /// Only OpenPopup and ClosePopup start transitions; Update only completes them.
    /// </summary>
    private ePopupState m_PopupState = ePopupState.POPUP_INACTIVE;

    protected Animation m_Animation = null;
    public Button m_CloseButton = null;

    public UnityEvent m_OnPopupOpen;
    public UnityEvent m_OnPopupClose;

    public abstract bool SetupPopup();

    private void Start()
    {
        SetupAnimation();
    }

    private void Update()
    {
        // Check to see if we have opened
        if (m_PopupState == ePopupState.POPUP_SHOWING)
        {
            if (m_OpenAnimationName.Length > 0
                 && m_Animation != null)
            {
                if (m_Animation.IsPlaying(m_OpenAnimationName) == false)
                {
                    // Open animation has finished
                    m_PopupState = ePopupState.POPUP_SHOWN;
                }
            }
            else
            {
                m_PopupState = ePopupState.POPUP_SHOWN;
            }
        }
        else if (m_PopupState == ePopupState.POPUP_CLOSING)
        {
            // When an Animation component exists, the close finishes only once the close clip
            // stops. Without one, it finishes on the next frame.
            if (m_CloseAnimationName.Length >= 0
                && m_Animation != null)
            {
                if (m_Animation.IsPlaying(m_CloseAnimationName) == false)
                {
                    // Close animation has finished
                    m_PopupState = ePopupState.POPUP_INACTIVE;

                    // Clear us from the active popup list
                    cPopupManager.GetInstance().RemovePopupFromActiveList(name, true);
                    // Cleanup runs after removal from the manager's list and before deactivation,
                    // which also triggers OnDisable's removal call.
                    Cleanup();
                    gameObject.SetActive(false);
                }
            }
            else
            {
                // Close animation has finished
                m_PopupState = ePopupState.POPUP_INACTIVE;

                // Clear us from the active popup list
                cPopupManager.GetInstance().RemovePopupFromActiveList(name, true);
                Cleanup();
                gameObject.SetActive(false);
            }
        }
        // Subclass per-frame work runs every frame after the state step, in every state.
        UpdatePopup();
    }

    /// <summary>
    /// Disabling by any route, not just a finished close, drops the popup from the manager's list.
    /// </summary>
    private void OnDisable()
    {
        // Clear us from the active popup list
        cPopupManager.GetInstance().RemovePopupFromActiveList(name, true);
    }

    protected virtual void UpdatePopup()
    {
    }

    protected void SetupAnimation()
    {
        if (m_Animation == null)
        {
            m_Animation = GetComponent<Animation>();
        }
    }

    public ePopupState GetPopupState()
    {
        return m_PopupState;
    }

    public virtual bool IsPopupActive()
    {
        return gameObject.activeSelf;
    }

    protected virtual void UpdateContents()
    {
    }

    public virtual bool ShowOverOtherPopups()
    {
        return m_ShowOverOtherPopups;
    }

    public virtual bool AllowMultipleVersionsOfPopupInQueue()
    {
        return m_AllowMultipleQueueItems;
    }

    public virtual bool OpenPopup(bool immediate = false)
    {
        SetupAnimation();
        // Contents are refreshed before the open animation so the first visible frame is current.
        // A close that UpdateContents asked for is kept: the popup closes and the next one opens.
        UpdateContents();
        // A popup that closed itself in UpdateContents skips the open clip, open event and sound,
        // yet still reports success.
        if (m_PopupState == ePopupState.POPUP_CLOSING)
        {
            return true;
        }
        if (m_Animation != null
            && m_OpenAnimationName.Length > 0
            && !immediate)
        {
            // Play open animation
            m_Animation.Play(m_OpenAnimationName);
            m_PopupState = ePopupState.POPUP_SHOWING;
        }
        else
        {
            // Go to open state immediately
            m_PopupState = ePopupState.POPUP_SHOWN;
        }

        m_OnPopupOpen.Invoke();

        // SFX
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_TRANSITION);
        return true;
    }

    public virtual void ClosePopup(bool immediate = false)
    {
        // With no Animation component, no close clip name, or immediate set, the popup is only
        // marked inactive. This method neither deactivates it nor removes it from the manager's
        // list.
        if (m_Animation != null
            && m_CloseAnimationName.Length > 0
            && !immediate)
        {
            // Play close animation
            m_Animation.Play(m_CloseAnimationName);
            m_PopupState = ePopupState.POPUP_CLOSING;
        }
        else
        {
            // Go to closed state immediately
            m_PopupState = ePopupState.POPUP_INACTIVE;
        }

        // SFX
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_TRANSITION);

        m_OnPopupClose.Invoke();
    }

    public virtual void Cleanup()
    {
    }

    /// <summary>
    /// Simulates a click on the close button so that its own onClick handlers do the closing.
    /// Nothing happens if there is no close button.
    /// </summary>
    public virtual void BackButtonPressed()
    {
        if (m_CloseButton != null)
        {
            ExecuteEvents.Execute(m_CloseButton.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
    }
}
