using UnityEngine;

public class cLegacyAnimationHelper : MonoBehaviour
{    
    public UnityEngine.UI.Image m_Image;

    public Color m_NewColor = Color.white;

    /// <summary>
    /// called by legacy animations to set visual properties
    /// </summary>
    void OnEnable()
    {
       if (m_Image != null)
       {
            // The image starts fully transparent on enable; the animation then drives m_NewColor,
            // including alpha.
            m_NewColor.a = 0f;
            m_Image.color = m_NewColor;
       }
    }

    /// <summary>
    /// called by legacy animations to set visual properties
    /// </summary>
    void Update()
    {
       if (m_Image != null)
       {
            // Applied every frame because the legacy animation writes to m_NewColor, not to the
            // image directly.
            m_Image.color = m_NewColor;
       }
    }

    /// <summary>
    /// called by a legacy animation when main menu panel swipes into view
    /// (needed because not enough time elapses between start of and end of swipe)
    /// </summary>
    public void PlaySwipeSound()
{
        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_MENU_SWIPE, null, true);
    }

}
