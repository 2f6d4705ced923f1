/*
 * Shows and hides a UI panel by fading its CanvasGroup alpha over m_FadeTime, optionally
 * triggering a slide-in animation when shown. FadeObject sets the target and arms the fade. Update
 * steps the alpha each frame and, on arrival, either enables raycasts or deactivates the
 * GameObject.
 */
using UnityEngine;

public class cUITransition : MonoBehaviour {
    
    public float TweakFadeTime = 0.3f;
    /// <summary>
    /// Copied from TweakFadeTime only in Awake, so later edits to TweakFadeTime have no effect.
    /// </summary>
    private float m_FadeTime = 0.3f;

    public CanvasGroup m_CanvasGroup;
    public bool m_bVisible;
    private float m_fTargetFloat;
    private bool m_bFading;

    public enum eFadeType
    {
        FADE_ALPHA,
        SLIDE_IN_FROM_BOTTOM
    }

    public eFadeType m_FadeType;

    Animator m_Animator;

    private float m_fStartAlpha;
    private float m_fTimer;

    void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        if(m_CanvasGroup == null)
        {
            Debug.LogWarning("cUITransition " + gameObject + " CanvasGroup not found!");
        }

        m_FadeTime = TweakFadeTime;
        
        // Assumes the panel starts visible, so a FadeObject(true) call before any hide returns
        // early.
        m_bVisible = true;
        m_Animator = GetComponent<Animator>();
    }

    void Update()
    {
        if (m_CanvasGroup == null) return;

        if (m_bFading)
        {
            if (m_CanvasGroup.alpha != m_fTargetFloat)
            {
                m_CanvasGroup.alpha = Mathf.Lerp(m_fStartAlpha, m_fTargetFloat, m_fTimer);
                // Each frame advances by at least 1/60 s. Example: with a 0.3 s fade, a 60 fps
                // frame adds about 0.056, so the fade takes about 18 frames. The lerp uses the
                // timer from before this step, so the first frame sets the start alpha.
                m_fTimer = Mathf.Min(m_fTimer + (Mathf.Max(Time.deltaTime, 0.016666668f) / m_FadeTime), 1.0f);
            }
            else
            {
                // A target above 0.5 means a show. A hide deactivates the object, which also stops
                // this Update.
                if (m_fTargetFloat > 0.5f)
                {
                    m_CanvasGroup.blocksRaycasts = true;
                }
                else
                {
					gameObject.SetActive (false);
                }

                m_bFading = false;
            }
        }
    }

    public void FadeObject(bool bVisible)
    {
        if (bVisible == m_bVisible)
            return;

        m_bVisible = bVisible;

        if (bVisible)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }

            switch (m_FadeType)
            {
                case eFadeType.FADE_ALPHA:
                m_fTargetFloat = 1.0f;
                    break;
                case eFadeType.SLIDE_IN_FROM_BOTTOM:
                    m_fTargetFloat = 1.0f;
                    if (m_Animator != null)
                    {
                        m_Animator.SetTrigger("SlideIn");
                    }
                    break;
            }
        }
        else
        {
            // Hiding always fades alpha, even for a slide type; showing a slide type restores
            // any alpha a hide left behind.
            m_fTargetFloat = 0.0f;
        }

        // FADE_ALPHA always starts a fade. A slide type fades only when hiding, or when its alpha
        // is not already at the target.
        if (m_FadeType == eFadeType.FADE_ALPHA || (m_CanvasGroup != null && (!bVisible || m_CanvasGroup.alpha != m_fTargetFloat)))
        {
            // A fade already running keeps its timer and start alpha, so reversing mid-fade
            // continues from the existing timer toward the new target.
            if (m_bFading != true)
            {
                m_bFading = true;
                m_fTimer = 0.0f;
                m_fStartAlpha = m_CanvasGroup.alpha;
            }
        }
    }
}
