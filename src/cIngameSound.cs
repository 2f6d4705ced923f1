/*
 * Wraps an AudioSource so the game manager's audio manager can set its volume. On enable it mutes
 * or unmutes from the global sound setting.
 */
using UnityEngine;

public class cIngameSound : MonoBehaviour
{

  // Components
  public AudioSource m_AudioSource = null;


  // Use this for initialization
  void Start()
  {
    cGameManager.GetInstance().m_AudioManager.RegisterInGameSound(this);
  }

  void OnEnable()
  {
    if (m_AudioSource)
    {
      if (cGameManager.GetInstance().m_bSoundEnabled)
      {
        m_AudioSource.volume = 1.0f;
      }
      else
      {
        m_AudioSource.volume = 0.0f;
      }
    }
  }

  public void SetSoundVolume(float volume)
  {
    if (m_AudioSource)
    {
      m_AudioSource.volume = volume;
    }
  }
}
