/*
 * Gives a collectible gem a score and a gem count based on its type. CollectGem hides the gem,
 * stops its magnet and effects, and reports score, gem tally and a collect effect to cGameManager.
 * OnDisable turns the renderer back on, which makes the gem collectible again the next time it is
 * used.
 */
using UnityEngine;


public class cGems : MonoBehaviour
{
  public Renderer m_Renderer = null;
  public cMagnet m_Magnet = null;
  public enum eGemType
  {
    WHITE,
    BLUE,
    RED,

    COUNT
  }


  // Effects
  public GameObject[] m_EffectsList = new GameObject[1];


  // Variables
  int m_ScorePerGem;
  int m_GemsAmount;
  cGameManager m_GameManager;
  public eGemType m_Type;
  bool m_bLowQuality;

  /// <summary>
  /// Reads the score and gem amount for m_Type from cTweakables. COUNT matches no case, so both
  /// values stay at 0.
  /// </summary>
  void Awake()
  {
    m_GameManager = cGameManager.GetInstance();
    m_bLowQuality = m_GameManager.m_bLowQuality;
    switch (m_Type)
    {
      case eGemType.WHITE:
        {
          m_ScorePerGem = cTweakables.m_WhiteGemsScore;
          m_GemsAmount = cTweakables.m_GemsPerWhiteGem;
          break;
        }
      case eGemType.BLUE:
        {
          m_ScorePerGem = cTweakables.m_BlueGemsScore;
          m_GemsAmount = cTweakables.m_GemsPerBlueGem;
          break;
        }
      case eGemType.RED:
        {
          m_ScorePerGem = cTweakables.m_RedGemsScore;
          m_GemsAmount = cTweakables.m_GemsPerRedGem;
          break;
        }
    }
  }

  public void CollectGem()
  {
    // A hidden renderer means the gem was already collected, so it pays out only once until
    // OnDisable turns the renderer back on.
    if (!m_Renderer.enabled)
    {
      return;
    }

    if (m_Renderer)
    {      
      m_Renderer.enabled = false;
      m_Magnet.enabled = false;

      for (int i = 0; i < m_EffectsList.Length; ++i)
      {
        m_EffectsList[i].SetActive(false);
      }
    }
    m_GameManager.AddScore(m_ScorePerGem, true);
    m_GameManager.UpdateGemsCollected(m_GemsAmount, m_Type);
    m_GameManager.GetCharacterController().TriggerGemCollectEffect();
  }

  public void EnableEffects()
  {
    // In low quality the effects stay off. This runs each time the gem becomes visible to a
    // camera.
    if (m_bLowQuality)
    {
      return;
    }

    for (int i = 0; i < m_EffectsList.Length; ++i)
    {
      m_EffectsList[i].SetActive(true);
    }
  }

  public void EnableMagnet()
  {
    m_Magnet.enabled = true;

    for (int i = 0; i < m_EffectsList.Length; ++i)
    {
      m_EffectsList[i].SetActive(false);
    }
  }


  void OnDisable()
  {
    if (m_Renderer)
    {
      m_Renderer.enabled = true;
      m_Magnet.enabled = false;
    }

    for (int i = 0; i < m_EffectsList.Length; ++i)
    {
      if (m_EffectsList[i])
      {
        m_EffectsList[i].SetActive(false);
      }

    }
  }

  void OnBecameVisible()
  {
    EnableEffects();
  }
}
