using UnityEngine;
using TMPro;

/// <summary>
/// Frame counter display. Start turns this component off when no TextMeshProUGUI sits on the same
/// object.
/// </summary>
public class cHUDFPS : MonoBehaviour
{
  /// The interval in seconds from the last frame rate measurement to display a new measurement.
  public float updateInterval = 0.5f;

  float accum = 0; // FPS accumulated over the interval
  int frames = 0; // Frames drawn over the interval
  float timeleft; // Left time for current interval
  public TextMeshProUGUI m_Text;


  void Start()
  {
    // This replaces any text reference set in the inspector with the component on this object.
    m_Text = GetComponent<TextMeshProUGUI>();

    if (!m_Text)
    {
      Debug.Log("UtilityFramesPerSecond needs a TextMeshPro component!");
      enabled = false;
      return;
    }
    timeleft = updateInterval;
    if (m_Text != null)
    {
      m_Text.text = string.Empty;
    }
  }
}
