/*
 * Drives a popup backdrop through hidden, showing, visible and hiding states, playing the in or
 * out clip on its Animation component during the transitions. ShowBackground and HideBackground
 * start a transition and return false when the background is already heading that way. Update
 * polls the animation and settles the state once it stops. Reaching the hidden state deactivates
 * the GameObject, and an empty clip name or a missing Animation component skips straight to the
 * end state.
 */
using UnityEngine;
public class cPopupBackground : MonoBehaviour
{
    public enum eState
    {
        STATE_HIDDEN,
        STATE_HIDING,
        STATE_VISIBLE,
        STATE_SHOWING
    }

    /// <summary>
    /// Starts as STATE_HIDDEN, the enum's first value, so the first ShowBackground call is
    /// accepted.
    /// </summary>
    private eState m_State;
    private Animation m_Animation;
    private RectTransform m_RectTransform;
    private string m_PlayingAnimation = string.Empty;

    public string m_AnimationInName = "PopupBackgroundIn";
    public string m_AnimationOutName = "PopupBackgroundOut";

    private void Update()
    {
        switch (m_State)
        {
            case eState.STATE_HIDDEN:
                {
                    break;
                }

            case eState.STATE_SHOWING:
                {
                    if (m_Animation != null)
                    {
                        // Any clip stopping counts as done, not just the one started here.
                        if (m_Animation.isPlaying == false)
                        {
                            SetState(eState.STATE_VISIBLE);
                        }
                    }
                    else
                    {
                        SetState(eState.STATE_VISIBLE);
                    }
                    break;
                }

            case eState.STATE_HIDING:
                {
                    if (m_Animation != null)
                    {
                        if (m_Animation.isPlaying == false)
                        {
                            SetState(eState.STATE_HIDDEN);
                        }
                    }
                    else
                    {
                        SetState(eState.STATE_HIDDEN);
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Caches the components on first use. The show and hide calls run it before choosing a
    /// transition.
    /// </summary>
    private void SetupAnimation()
    {
        if (m_Animation == null)
        {
            m_Animation = GetComponent<Animation>();
        }
        if (m_RectTransform == null)
        {
            m_RectTransform = GetComponent<RectTransform>();
        }
    }

    private void SetState(eState state)
    {
        m_State = state;
        // Each state's entry action runs here once; Update only watches for the transitions to
        // finish.
        switch (m_State)
        {
            case eState.STATE_VISIBLE:
                {
                    break;
                }

            case eState.STATE_HIDDEN:
                {
                    gameObject.SetActive(false);
                    break;
                }

            case eState.STATE_SHOWING:
                {
                    m_PlayingAnimation = m_AnimationInName;
                    // With no clip name, the state recurses straight to its end state within the
                    // same call.
                    if (m_PlayingAnimation.Length > 0) {
                        m_Animation.Play(m_PlayingAnimation);
                    }
		            else
		            {
                        SetState(eState.STATE_VISIBLE);
		            }
                    break;
                }

            case eState.STATE_HIDING:
                {
                    m_PlayingAnimation = m_AnimationOutName; 
		            if (m_PlayingAnimation.Length > 0) {
                        m_Animation.Play(m_PlayingAnimation);
		            }
		            else{
                        SetState(eState.STATE_HIDDEN);
                    } 
                    break;
                }
        }
    }
    public bool IsHidden()
    {
        return m_State == eState.STATE_HIDDEN;
    }

    public bool IsVisible()
    {
        return m_State == eState.STATE_VISIBLE;
    }

    public bool IsBecommingVisible()
    {
        return m_State == eState.STATE_SHOWING;
    }

    public bool IsBecomingHidden()
    {
        return m_State == eState.STATE_HIDING;
    }

    public bool IsVisibleOrBecomingVisible()
    {
        return m_State == eState.STATE_SHOWING || m_State == eState.STATE_VISIBLE;
    }

    public bool IsHidingOrBecomingHidden()
    {
        return m_State == eState.STATE_HIDDEN || m_State == eState.STATE_HIDING;
    }

    /// <summary>
    /// Returns true only when a show actually starts. An instant show, or one without an Animation
    /// component, goes straight to visible.
    /// </summary>
    public bool ShowBackground(bool instant)
    {
        if (IsHidingOrBecomingHidden())
        {
            SetupAnimation();
            if(instant || m_Animation == null)
            {
                SetState(eState.STATE_VISIBLE);
            }
            else{

			SetState(eState.STATE_SHOWING);
            }
		return(true);
        }
		return(false);
    }

	/// <summary>
	/// An instant hide deactivates the GameObject at once through SetState.
	/// </summary>
	public bool HideBackground(bool instant)
	{
		if(IsVisibleOrBecomingVisible()){
            SetupAnimation();
            if(instant || m_Animation == null)
            {
			SetState(eState.STATE_HIDDEN);
            }
            else{
		    SetState(eState.STATE_HIDING);
            }
		return(true);
		}
		return(false);
	}

    /// <summary>
    /// Forces the hidden state and deactivates the object when the state says hidden or hiding but
    /// the GameObject is still active. It sets m_State directly, so no clip plays.
    /// </summary>
    public void RecoverFromError()
    {
        if (IsHidingOrBecomingHidden()
            && gameObject.activeSelf == true)
        {
            m_State = eState.STATE_HIDDEN;
            gameObject.SetActive(false);
        }
    }
}
