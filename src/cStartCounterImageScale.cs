using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One image of the 3-2-1-GO start counter. FadeIn makes it appear large and transparent, shrink
/// to its normal size while it becomes opaque, then fade out and switch itself off. The times are
/// unscaled by slow motion only through the 1/60 s minimum step, like cUITransition.
/// </summary>
public class cStartCounterImageScale : MonoBehaviour
{
    // Scale the image starts from; it shrinks to 1.
    public float m_fStartScale = 2.0f;
    // Seconds to shrink and fade in.
    public float m_fFadeInTime = 0.2f;
    // Seconds it stays at full size before fading out.
    public float m_fHoldTime = 0.1f;
    // Seconds to fade out; the object is then switched off.
    public float m_fFadeOutTime = 0.1f;

    private Graphic m_Graphic;
    private float m_fTimer = 0.0f;
    private bool m_bAnimating = false;

    void Awake()
    {
        m_Graphic = GetComponent<Graphic>();
    }

    void Update()
    {
        if (!m_bAnimating)
        {
            return;
        }

        m_fTimer += Mathf.Max(Time.deltaTime, 0.016666668f);

        if (m_fTimer < m_fFadeInTime)
        {
            float l_fT = m_fTimer / m_fFadeInTime;
            SetScaleAndAlpha(Mathf.Lerp(m_fStartScale, 1.0f, l_fT), l_fT);
        }
        else if (m_fTimer < m_fFadeInTime + m_fHoldTime)
        {
            SetScaleAndAlpha(1.0f, 1.0f);
        }
        else if (m_fTimer < m_fFadeInTime + m_fHoldTime + m_fFadeOutTime)
        {
            float l_fT = (m_fTimer - m_fFadeInTime - m_fHoldTime) / m_fFadeOutTime;
            SetScaleAndAlpha(1.0f, 1.0f - l_fT);
        }
        else
        {
            Disable();
        }
    }

    public void FadeIn()
    {
        m_fTimer = 0.0f;
        m_bAnimating = true;
        SetScaleAndAlpha(m_fStartScale, 0.0f);
    }

    public void Disable()
    {
        m_bAnimating = false;
        SetScaleAndAlpha(1.0f, 0.0f);
        gameObject.SetActive(false);
    }

    private void SetScaleAndAlpha(float scale, float alpha)
    {
        transform.localScale = Vector3.one * scale;
        if (m_Graphic != null)
        {
            Color l_Colour = m_Graphic.color;
            l_Colour.a = alpha;
            m_Graphic.color = l_Colour;
        }
    }
}
