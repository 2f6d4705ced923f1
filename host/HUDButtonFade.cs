// Stands in for the HUD buttons' fade clips (art assets not in the repository): once a fade-out has played, the button is off the screen and takes no touches until it is shown again.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's Animation stand-in times the fade clips the host gives a HUD button
/// ("FadeIn_Slide_Left", "FadeOut_Slide_Left", ...) but poses nothing. This sits on the button and
/// does what the end of a fade-out would: the button has slid off the screen, so its raycaster is
/// off (cIngameButton.ShowButton turns it on again and plays a fade-in).
/// </summary>
public class HUDButtonFade : MonoBehaviour
{
    /// Seconds of each fade clip.
    public const float FADE_TIME = 0.25f;

    private Animation m_Animation;
    private bool m_bFadingOut;

    void Awake()
    {
        m_Animation = GetComponent<Animation>();
    }

    void LateUpdate()
    {
        if (m_Animation.IsPlaying("FadeOut_Slide_Left") || m_Animation.IsPlaying("FadeOut_Slide_Right"))
        {
            m_bFadingOut = true;
        }
        else if (m_bFadingOut)
        {
            // Ended, and not cut short by a fade-in.
            m_bFadingOut = false;
            if (!m_Animation.isPlaying)
            {
                GetComponent<GraphicRaycaster>().enabled = false;
            }
        }
    }
}
