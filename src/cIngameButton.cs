/*
 * An in-game menu button that registers itself with cEasyMenu. It shows or hides through its
 * canvas, its raycaster and slide animations chosen by m_FadeType. ShowButton enables input and
 * rendering, HideButton only plays the fade-out, and ResetButton turns both off at once.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class cIngameButton : MonoBehaviour {
  public TextMeshProUGUI m_Text;
  public Canvas m_Canvas;
  public Animation m_Animation;
  
  public enum eFadeType
  {
    FADE_SLIDE_RIGHT,
    FADE_SLIDE_LEFT
  }

  public eFadeType m_FadeType = eFadeType.FADE_SLIDE_LEFT;  
  public GraphicRaycaster m_Raycaster;
  public cButton.eButton m_Type;
  public bool m_bVisible;
	
	void Start()
  {
    cEasyMenu.GetInstance().RegisterButton(this);
  }

  public void ShowButton()
  {
    if (m_Raycaster)
    {
      m_Raycaster.enabled = true;
    }
    m_Canvas.enabled = true;
    m_bVisible = true;

    switch (m_FadeType)
    {
      case eFadeType.FADE_SLIDE_RIGHT:
        {
          m_Animation.Play("FadeIn_Slide_Right");
          break;
        }

      case eFadeType.FADE_SLIDE_LEFT:
        {
          m_Animation.Play("FadeIn_Slide_Left");
          break;
        }
    }
  }

  public void HideButton()
  {
    // This guard keeps an already hidden button from replaying its fade-out. The canvas stays
    // enabled after hiding.
    if (!m_bVisible)
    {
      return;
    }
    m_bVisible = false;
    switch (m_FadeType)
    {
      case eFadeType.FADE_SLIDE_RIGHT:
        {
          m_Animation.Play("FadeOut_Slide_Right");
          break;
        }

      case eFadeType.FADE_SLIDE_LEFT:
        {
          m_Animation.Play("FadeOut_Slide_Left");
          break;
        }
    }
  }

  public void ResetButton()
  {
    // Unlike HideButton, this switches the button off immediately, with no animation.
    m_Canvas.enabled = false;

    if (m_Raycaster != null)
    {
      m_Raycaster.enabled = false;
    }
    m_bVisible = false;
  }

  /// <summary>
  /// Does nothing when no label is assigned.
  /// </summary>
  public void UpdateText_Value(int value)
  {
    if (m_Text != null)
    {
      m_Text.SetText("{0}", value);
    }
  }
}
