/*
 * Blends the scene's ambient light and this object's directional light between per-environment
 * colours and menu colours. Start registers the component with the sections manager. SwitchLight
 * and SwitchLightForMenu set a target and reset m_SwitchTimer, which Update advances at twice real
 * time, so a blend lasts 0.5 s. Menu transitions take priority over environment changes.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(Light))]
public class cLightAdjustment : MonoBehaviour {

  // Public
  public cLightForScene[] m_LightsPerScene;

  // Private
  Light m_DirectionalLight;

  /// <summary>
  /// Update blends while these two differ, and copies the target into the current environment when
  /// the blend ends.
  /// </summary>
  cSectionsManager.eEnvironment m_CurrentEnvironment;
  cSectionsManager.eEnvironment m_TargetEnvironment;
  Color m_CurrentDirectionalLightColour = Color.white;
  Color m_CurrentAmbientLightColour = Color.white;

  Color m_TargetDirectionalLightColour = Color.white;
  Color m_TargetAmbientLightColour = Color.white;
  /// <summary>
  /// Blend factor from 0 to 1, shared by all three kinds of transition. Starting one kind resets
  /// the progress of any other still running.
  /// </summary>
  float m_SwitchTimer;

  /// <summary>
  /// Starting-area flags for the target environment and the previous one. A starting area is lit
  /// with the menu colours.
  /// </summary>
  public bool m_bCurrentStartingArea = true;
  public bool m_bPreviousStartingArea = true;

  bool m_GoingInToMenu;
  bool m_LeavingMenu;

  public Color m_MenuAmbientLightColour;
  public Color m_MenuDirectionalLight;

  // Use this for initialization
  void Start()
  {
    m_DirectionalLight = GetComponent<Light>();
    cGameManager.GetInstance().GetSectionsManager().RegisterLightAdjustment(this);

    // In low quality the directional light is switched off, though Update still sets its colour
    // and the ambient light.
    if (cGameManager.GetInstance().m_bLowQuality)
    {
      m_DirectionalLight.enabled = false;
    }
  }

  // Update is called once per frame
  void Update()
  {
    // Colour transition between scenes
    if (m_GoingInToMenu)
    {
      // The timer rises by 2 per second, e.g. 0.25 after 0.125 s. It stops at exactly 1.0, which
      // the equality test below relies on.
      m_SwitchTimer = Mathf.Min(1.0f, m_SwitchTimer + Time.deltaTime * 2.0f);

      if (GetLightsForEnvironment(m_CurrentEnvironment, ref m_CurrentAmbientLightColour, ref m_CurrentDirectionalLightColour, true) && GetLightsForMenu(ref m_TargetAmbientLightColour, ref m_TargetDirectionalLightColour))
      {
        RenderSettings.ambientLight = Color.Lerp(m_CurrentAmbientLightColour, m_TargetAmbientLightColour, m_SwitchTimer);
        m_DirectionalLight.color = Color.Lerp(m_CurrentDirectionalLightColour, m_TargetDirectionalLightColour, m_SwitchTimer);
      }

      if (m_SwitchTimer == 1.0f)
      {
        m_GoingInToMenu = false;
      }
    }

    else if (m_LeavingMenu)
    {
      m_SwitchTimer = Mathf.Min(1.0f, m_SwitchTimer + Time.deltaTime * 2.0f);

      if (GetLightsForMenu(ref m_CurrentAmbientLightColour, ref m_CurrentDirectionalLightColour) && GetLightsForEnvironment(m_TargetEnvironment, ref m_TargetAmbientLightColour, ref m_TargetDirectionalLightColour, true))
      {
        RenderSettings.ambientLight = Color.Lerp(m_CurrentAmbientLightColour, m_TargetAmbientLightColour, m_SwitchTimer);
        m_DirectionalLight.color = Color.Lerp(m_CurrentDirectionalLightColour, m_TargetDirectionalLightColour, m_SwitchTimer);
      }

      if (m_SwitchTimer == 1.0f)
      {
        m_LeavingMenu = false;
      }
    }

    else if (m_CurrentEnvironment != m_TargetEnvironment)
    {
      m_SwitchTimer = Mathf.Min(1.0f, m_SwitchTimer + Time.deltaTime * 2.0f);

      // If either lookup fails, the colours stay as they are for this frame, but the timer still
      // runs and the switch still completes.
      if (GetLightsForEnvironment(m_CurrentEnvironment, ref m_CurrentAmbientLightColour, ref m_CurrentDirectionalLightColour, m_bPreviousStartingArea) && GetLightsForEnvironment(m_TargetEnvironment, ref m_TargetAmbientLightColour, ref m_TargetDirectionalLightColour, m_bCurrentStartingArea))
      {
        RenderSettings.ambientLight = Color.Lerp(m_CurrentAmbientLightColour, m_TargetAmbientLightColour, m_SwitchTimer);
        m_DirectionalLight.color = Color.Lerp(m_CurrentDirectionalLightColour, m_TargetDirectionalLightColour, m_SwitchTimer);
      }

      if (m_SwitchTimer == 1.0f)
      {
        m_CurrentEnvironment = m_TargetEnvironment;
      }
    }
  }

  public void SwitchLight(cSectionsManager.eEnvironment newEnvironment, bool bStartingArea, bool bInstant = false)
  {
    m_TargetEnvironment = newEnvironment;

    m_bPreviousStartingArea = m_bCurrentStartingArea;
    m_bCurrentStartingArea = bStartingArea;

    // An instant switch sets the timer to 1, so the next Update applies the target colours fully.
    // If the target equals the current environment, no blend runs at all.
    if (bInstant)
    {
      m_SwitchTimer = 1.0f;
    }

    else
    {
      m_SwitchTimer = 0.0f;
    }
  }

  public void SwitchLightForMenu(bool bGoingInToMenu, bool bInstant=false)
  {
    if (bGoingInToMenu)
    {
      // A repeat call while the same menu blend is running is ignored, so the blend is not
      // restarted.
      if (!m_GoingInToMenu)
      {
        m_GoingInToMenu = true;

        if (bInstant)
        {
          m_SwitchTimer = 1.0f;
        }

        else
        {
          m_SwitchTimer = 0.0f;
        }
      }
    }

    else
    {
      if (!m_LeavingMenu)
      {
        m_LeavingMenu = true;

        if (bInstant)
        {
          m_SwitchTimer = 1.0f;
        }

        else
        {
          m_SwitchTimer = 0.0f;
        }
      }
    }
  }

  bool GetLightsForEnvironment(cSectionsManager.eEnvironment env, ref Color ambient, ref Color directional, bool bStartingArea)
  {
    bool bSuccess = false;

    // Outside a starting area, the first entry with a matching environment is used. If nothing
    // matches, this returns false and leaves the colours untouched.
    if (!bStartingArea)
    {
      for (int i = 0; i < m_LightsPerScene.Length; ++i)
      {
        if (m_LightsPerScene[i].m_Environment == env)
        {
          ambient = m_LightsPerScene[i].m_AmbientLightColour;
          directional = m_LightsPerScene[i].m_DirectionalLight;
          bSuccess = true;
          break;
        }
      }
    }
    
    else
    {
      GetLightsForMenu(ref ambient, ref directional);
      bSuccess = true;
    }


    return bSuccess;
  }

  bool GetLightsForMenu(ref Color ambient, ref Color directional)
  {
    ambient = m_MenuAmbientLightColour;
    directional = m_MenuDirectionalLight;

    return true;
  }
}

/// <summary>
/// One inspector-editable row of m_LightsPerScene, pairing an environment with its ambient and
/// directional colours.
/// </summary>
[Serializable]
public class cLightForScene
{
  public cSectionsManager.eEnvironment m_Environment;
  public Color m_AmbientLightColour;
  public Color m_DirectionalLight;
}
