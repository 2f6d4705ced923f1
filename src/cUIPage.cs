using UnityEngine;
using System;

/// <summary>
/// One screen or panel of the UI, a child of a cUIPageGroup. cUIManager shows and hides it by name.
/// Showing and hiding take the page's transition: a page counts as visible only once its show
/// transition has finished, and stays visible until it starts to hide. The fade itself is the
/// cUITransition on the same object when there is one (FADE_ALPHA); otherwise the page waits
/// m_fTransitionTime.
/// </summary>
public class cUIPage : MonoBehaviour
{
    public enum eState
    {
        HIDDEN,
        BECOMING_VISIBLE,
        VISIBLE,
        BECOMING_HIDDEN
    }

    #region Events
    /// <summary>
    /// Raised when a page starts to show or to hide. The empty delegates let them be invoked with
    /// no subscribers.
    /// </summary>
    public static Action<string> OnPageShow = delegate { };
    public static Action<string> OnPageHide = delegate { };

    /// <summary>
    /// Raised when a page has finished showing (entered) or hiding (exited).
    /// </summary>
    public static Action<string> OnPageEnterAction = delegate { };
    public static Action<string> OnPageExitAction = delegate { };

    /// <summary>
    /// Raised when the back button closes a page.
    /// </summary>
    public static Action OnPageClosedViaBackButton = delegate { };
    #endregion

    #region Variables
    // The name the game uses for this page; empty means the GameObject's name.
    public string m_PageName = string.Empty;
    // A root page replaces the group's other root page when shown; a page that is not root shows over it.
    public bool m_bRootPage = true;
    // Seconds a show or hide takes when the page has no alpha-fading cUITransition; 0 is instant.
    public float m_fTransitionTime = 0.3f;

    private eState m_State = eState.HIDDEN;
    private float m_fTimer = 0.0f;
    private cUIPageGroup m_Group = null;
    private cUITransition m_Transition = null;
    private CanvasGroup m_CanvasGroup = null;
    #endregion

    #region Setup
    /// <summary>
    /// Called by the group when the UI manager finds its pages. Pages start hidden.
    /// </summary>
    public void Initialise(cUIPageGroup group)
    {
        m_Group = group;
        if (string.IsNullOrEmpty(m_PageName))
        {
            m_PageName = gameObject.name;
        }
        m_Transition = GetComponent<cUITransition>();
        m_CanvasGroup = GetComponent<CanvasGroup>();

        SetHiddenNow();
    }

    public string GetPageName()
    {
        return m_PageName;
    }

    public cUIPageGroup GetPageGroup()
    {
        return m_Group;
    }

    public eState GetState()
    {
        return m_State;
    }

    public bool IsVisible()
    {
        return m_State == eState.VISIBLE;
    }

    /// <summary>
    /// Open means shown or on its way to being shown.
    /// </summary>
    public bool IsOpen()
    {
        return m_State == eState.VISIBLE || m_State == eState.BECOMING_VISIBLE;
    }

    public bool IsInTransition()
    {
        return m_State == eState.BECOMING_VISIBLE || m_State == eState.BECOMING_HIDDEN;
    }

    private bool UsesFadeTransition()
    {
        return m_Transition != null && m_CanvasGroup != null && m_Transition.m_FadeType == cUITransition.eFadeType.FADE_ALPHA;
    }
    #endregion

    #region Show / Hide
    /// <summary>
    /// Starts showing the page. A page already open is left as it is; a page that is hiding turns
    /// back.
    /// </summary>
    public void ShowPage(bool bInstant)
    {
        if (IsOpen())
        {
            return;
        }

        if (!gameObject.activeSelf)
        {
            // Activating runs cUITransition.Awake the first time, which marks it visible; it
            // starts from transparent and not visible so the fade below is taken.
            gameObject.SetActive(true);
            if (m_CanvasGroup != null)
            {
                m_CanvasGroup.alpha = 0.0f;
            }
            if (m_Transition != null)
            {
                m_Transition.m_bVisible = false;
            }
        }

        m_State = eState.BECOMING_VISIBLE;
        m_fTimer = 0.0f;
        m_Group.OnPageOpened(this);

        OnPageShow(m_PageName);

        if (bInstant)
        {
            SetVisibleNow();
            FinishShow();
        }
        else if (m_Transition != null)
        {
            m_Transition.FadeObject(true);
        }
    }

    /// <summary>
    /// Starts hiding the page. bInstant hides it at once; bSilent raises none of the page events.
    /// </summary>
    public void HidePage(bool bInstant, bool bSilent)
    {
        if (m_State == eState.HIDDEN)
        {
            return;
        }

        if (m_State != eState.BECOMING_HIDDEN)
        {
            m_State = eState.BECOMING_HIDDEN;
            m_fTimer = 0.0f;
            m_Group.OnPageClosed(this);

            if (!bSilent)
            {
                OnPageHide(m_PageName);
            }

            if (!bInstant && m_Transition != null)
            {
                m_Transition.FadeObject(false);
            }
        }

        if (bInstant)
        {
            SetHiddenNow();
            if (!bSilent)
            {
                OnPageExitAction(m_PageName);
            }
        }
    }

    /// <summary>
    /// Advanced by the UI manager every frame while the page is in a transition. Returns true on the
    /// frame the transition ends.
    /// </summary>
    public bool UpdateTransition()
    {
        if (!IsInTransition())
        {
            return false;
        }

        bool l_bDone = false;
        if (UsesFadeTransition())
        {
            // cUITransition ends a fade-in at full alpha and a fade-out by deactivating the object.
            if (m_State == eState.BECOMING_VISIBLE)
            {
                l_bDone = m_CanvasGroup.alpha >= 1.0f;
            }
            else
            {
                l_bDone = !gameObject.activeSelf;
            }
        }
        else
        {
            // Like cUITransition, each step is at least 1/60 s, so a transition still ends when
            // deltaTime is 0.
            m_fTimer += Mathf.Max(Time.deltaTime, 0.016666668f);
            l_bDone = m_fTimer >= m_fTransitionTime;
        }

        if (!l_bDone)
        {
            return false;
        }

        if (m_State == eState.BECOMING_VISIBLE)
        {
            SetVisibleNow();
            FinishShow();
        }
        else
        {
            SetHiddenNow();
            OnPageExitAction(m_PageName);
        }
        return true;
    }

    private void FinishShow()
    {
        m_State = eState.VISIBLE;
        OnPageEnterAction(m_PageName);
    }

    private void SetVisibleNow()
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.alpha = 1.0f;
            m_CanvasGroup.blocksRaycasts = true;
        }
        if (m_Transition != null)
        {
            m_Transition.m_bVisible = true;
        }
    }

    private void SetHiddenNow()
    {
        m_State = eState.HIDDEN;
        if (m_CanvasGroup != null)
        {
            m_CanvasGroup.alpha = 0.0f;
        }
        if (m_Transition != null)
        {
            m_Transition.m_bVisible = false;
        }
        gameObject.SetActive(false);
    }
    #endregion
}
