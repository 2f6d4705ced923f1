/*
 * Drives a loading-screen progress display and, at startup, sets frame rate and quality on older
 * iOS devices. The displayed percentage follows the sum of three inputs: the static
 * m_fLoadingProgress, which UpdateLoadingProgress raises, and two public fields that are set from
 * outside. Update eases the display toward that sum each frame and writes it to a label and an
 * image fill. Awake stores each new instance in the static m_Instance, replacing any earlier one.
 */
using UnityEngine;
using System;
using TMPro;
using UnityEngine.UI;

public class cGameInit : MonoBehaviour 
{

    ///Progress Bar
    public TextMeshProUGUI m_Text;
    /// <summary>
    /// Static, so it survives across instances and Awake never resets it; values are percentages,
    /// with 100 meaning a full bar.
    /// </summary>
    public static float m_fLoadingProgress = 0.0f;
    public float m_fLoadingProgressDisplay = 0.0f;
    
    public float m_fFadeOutDelayProgress = 0.0f;
    public float m_fMainSceneLoadingProgress = 0.0f;

    public Image m_ProgressBar;

	void Update ()
	{
        
        float l_fProgress = m_fLoadingProgress + m_fMainSceneLoadingProgress + m_fFadeOutDelayProgress;

        // Above 80 the display jumps straight to the sum; below that, Mathf.Min lets it fall to a
        // lower sum at once but only rise gradually.
        if (l_fProgress > 80.0f)
        {
            m_fLoadingProgressDisplay = l_fProgress;
        }
        else if(l_fProgress > 60.0f)
        {
            // Between 60 and 80 it rises at most 1 per frame; for example, sum 70 with display 50
            // gives 51 on the next frame.
            m_fLoadingProgressDisplay = Mathf.Min(l_fProgress, m_fLoadingProgressDisplay + 1.0f);
        }
        else if(l_fProgress > m_fLoadingProgressDisplay + 5.0f)
        {
            m_fLoadingProgressDisplay = Mathf.Min(l_fProgress, m_fLoadingProgressDisplay + 1.0f);
        }
        else
        {
            // Close to the sum, within 5, it creeps at 3 per second; for example, display 28 and
            // sum 30 at 60 fps gives 28.05.
            m_fLoadingProgressDisplay = Mathf.Min(l_fProgress, m_fLoadingProgressDisplay + (Time.deltaTime * 3.0f));
        }
        
        // The value is truncated to int and capped at 100; for example, 99.7 shows as 99%.
        m_Text.SetText("{0}% Complete", (float)Mathf.Min(100, (int)m_fLoadingProgressDisplay) );

        m_ProgressBar.fillAmount = m_fLoadingProgressDisplay * 0.01f;
	}
    #region Instance
    public static cGameInit m_Instance = null;
    #endregion

    #region Unity Functions
    void Awake()
    {
        m_Instance = this;

        string[] qualityNames = QualitySettings.names;
        // The default of 60 stands unless a device block below lowers it.
        Application.targetFrameRate = 60;

        // These device blocks are not chained with else, so a device matching several has each
        // applied in turn, and the last write wins.
        if (Application.platform == RuntimePlatform.IPhonePlayer && UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone3GS)
        {
            Application.targetFrameRate = 30;
            QualitySettings.antiAliasing = 0;
            QualitySettings.masterTextureLimit = 1;
            // Picks the quality level whose name matches exactly; if no name matches, the level
            // stays unchanged.
            for (int qualityIndex = qualityNames.Length, i = 0; i < qualityNames.Length; i++)
            {
                if (String.Compare(qualityNames[i], "iPhone4") == 0)
                {
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
        }

        // Compares the underlying enum values, so which devices fall under this depends on the
        // order of DeviceGeneration.
        if (Application.platform == RuntimePlatform.IPhonePlayer && (int)UnityEngine.iOS.Device.generation <= (int)UnityEngine.iOS.DeviceGeneration.iPhone4S)
        {
            Application.targetFrameRate = 30;
            // A masterTextureLimit of 1 drops the top mip level, which halves texture resolution.
            QualitySettings.masterTextureLimit = 1;
            QualitySettings.antiAliasing = 0;
        }


        if (Application.platform == RuntimePlatform.IPhonePlayer && (int)UnityEngine.iOS.Device.generation <= (int)UnityEngine.iOS.DeviceGeneration.iPhone4)
        {
            Application.targetFrameRate = 30;
            QualitySettings.antiAliasing = 0;
            QualitySettings.masterTextureLimit = 1;
            for (int qualityIndex = qualityNames.Length, i = 0; i < qualityNames.Length; i++)
            {
                if (String.Compare(qualityNames[i], "iPhone4") == 0)
                {
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer && UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPodTouch5Gen)
        {
            Application.targetFrameRate = 30;
            QualitySettings.masterTextureLimit = 1;
            for (int qualityIndex = qualityNames.Length, i = 0; i < qualityNames.Length; i++)
            {
                if (String.Compare(qualityNames[i], "iPod5") == 0)
                {
                    QualitySettings.SetQualityLevel(i, true);
                }
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPadMini1Gen || UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPad2Gen || UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPad3Gen)
            {
                Application.targetFrameRate = 30;
                QualitySettings.masterTextureLimit = 1;
                for (int qualityIndex = qualityNames.Length, i = 0; i < qualityNames.Length; i++)
                {
                    if (String.Compare(qualityNames[i], "iPadMiniGen1") == 0)
                    {
                        QualitySettings.SetQualityLevel(i, true);
                    }
                }
            }
        }
    }
    #endregion

    #region Utils
    /// <summary>
    /// Adds 6 by default with no upper limit; only the shown text is capped at 100.
    /// </summary>
    public void UpdateLoadingProgress(float additionalProgress = 6.0f)
    {
        m_fLoadingProgress += additionalProgress;
    }
    #endregion
}
