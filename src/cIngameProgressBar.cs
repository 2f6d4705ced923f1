/*
 * A boost progress bar that registers with cEasyMenu, fades in and out by animation and shows its
 * fill through m_Slider. HideBar arms a one-second timer for some fade-outs. Update counts that
 * timer down only while the bar is hidden, then disables the canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class cIngameProgressBar : MonoBehaviour
{
  public enum eFadeType
  {
    IN_SLIDE_UP,
    OUT_SLIDE_DOWN,
    SLIDE_LEFT,
    SLIDE_RIGHT,
    SLIDE_RIGHT_DELAYED,
  }

  public enum eProgressBar
  {
    SHOOTING,
    SLOMO,
    MAGNET,
    CLOAK,
    JETPACK,
    MULTIPLIER_GADGET,
    DRONE,

    COUNT,
  }


  public eFadeType m_FadeInType;
  public eFadeType m_FadeOutType = eFadeType.OUT_SLIDE_DOWN;
  public Canvas m_Canvas;
  public Animation m_Animation;
  public eProgressBar m_Type;
  public bool m_bVisible;
  public Image m_Slider;
  private float m_fTimer = 0.0f;

  void Start ()
  {
    cEasyMenu.GetInstance().RegisterProgressBar(this);
  }

  void Update()
  {
    // Counts only while hidden. Once the timer drops below 0, a little over one second after
    // HideBar, the canvas is switched off.
    if (!m_bVisible && m_fTimer > 0.0f)
    {
      m_fTimer -= Time.deltaTime;

      if (m_fTimer < 0.0f)
      {
        DisableBar();
      }
    }
  }

  public void DisableBar()
  {
    m_Canvas.enabled = false;
  }

  public void UpdateBar(float progress)
  {
    // Clamps to the fill range, so 1.3 becomes 1 and -0.2 becomes 0.
    progress = Mathf.Clamp(progress, 0.0f, 1.0f);
    m_Slider.fillAmount = progress;
  }

  public void ShowBar()
  {
    m_bVisible = true;
    m_Canvas.enabled = true;

    switch (m_FadeInType)
    {
      case eFadeType.IN_SLIDE_UP:
        {
          m_Animation.Play("FadeIn_Slide_Up");
          break;
        }

      case eFadeType.SLIDE_LEFT:
        {
          m_Animation.Play("FadeIn_Slide_Left");
          break;
        }

      case eFadeType.SLIDE_RIGHT:
        {
          m_Animation.Play("FadeIn_Slide_Right");
          break;
        }

      case eFadeType.SLIDE_RIGHT_DELAYED:
        {
          m_Animation.Play("FadeIn_Slide_Right_Delayed");
          break;
        }
    }
    // Each show starts the bar full.
    m_Slider.fillAmount = 1.0f;
  }

  public void HideBar()
  {
    if (!m_bVisible)
    {
      return;
    }
    m_bVisible = false;

    switch (m_FadeOutType)
    {
      case eFadeType.OUT_SLIDE_DOWN:
        {
          m_Animation.Play("FadeOut_Slide_Down");
          m_fTimer = 1.0f;
          break;
        }
      case eFadeType.SLIDE_LEFT:
        {
          m_Animation.Play("FadeOut_Slide_Left");
          m_fTimer = 1.0f;
          break;
        }
      // This fade-out does not arm the timer, so the canvas is left enabled. IN_SLIDE_UP and
      // SLIDE_RIGHT_DELAYED match no case here and play nothing.
      case eFadeType.SLIDE_RIGHT:
        {
          m_Animation.Play("FadeOut_Slide_Right");
          break;
        }
    }
  }
}
