using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton that keeps the progress of every achievement (a fraction, 1 or more is complete) in
/// PlayerPrefs. Progress never goes back. An achievement that completes shows the achievement
/// notification; the changed progress is reported to the platform when SubmitAchievements is
/// called (the platform side is only logged here: no sign-in service).
/// </summary>
public class cAchievementManager : MonoBehaviour
{
    #region Variables
    private const string m_KeyPrefix = "Achievement_";

    private List<cAchievements.eAchievements> m_ChangedAchievements = new List<cAchievements.eAchievements>();
    #endregion

    #region Instance
    private static cAchievementManager m_Instance = null;

    void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);

            if (cGameInit.m_Instance)
                cGameInit.m_Instance.UpdateLoadingProgress();
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

    public static cAchievementManager GetInstance()
    {
        return m_Instance;
    }
    #endregion

    public float GetAchievementProgress(cAchievements.eAchievements achievement)
    {
        return PlayerPrefs.GetFloat(m_KeyPrefix + achievement.ToString(), 0.0f);
    }

    /// <summary>
    /// Raises the progress to the given fraction if it is higher. bSubmitNow reports it at once,
    /// for one-off unlocks; otherwise it waits for SubmitAchievements.
    /// </summary>
    public void SetAchievementProgress(cAchievements.eAchievements achievement, float progress, bool bSubmitNow)
    {
        float l_fOldProgress = GetAchievementProgress(achievement);
        if (progress > l_fOldProgress)
        {
            PlayerPrefs.SetFloat(m_KeyPrefix + achievement.ToString(), progress);

            if (!m_ChangedAchievements.Contains(achievement))
            {
                m_ChangedAchievements.Add(achievement);
            }

            if (l_fOldProgress < 1.0f && progress >= 1.0f)
            {
                Debug.Log("cAchievementManager: achievement " + achievement + " complete");
                if (cNotificationManager.GetInstance() != null)
                {
                    cNotificationManager.GetInstance().AddNewAchievementPopup(achievement.ToString());
                }
            }
        }

        if (bSubmitNow)
        {
            SubmitAchievements();
        }
    }

    /// <summary>
    /// Reports every achievement whose progress changed since the last submit.
    /// </summary>
    public void SubmitAchievements()
    {
        for (int i = 0; i < m_ChangedAchievements.Count; i++)
        {
            float l_fPercent = Mathf.Min(1.0f, GetAchievementProgress(m_ChangedAchievements[i])) * 100.0f;
            Debug.Log("cAchievementManager: report " + m_ChangedAchievements[i] + " at " + l_fPercent + "%");
        }
        m_ChangedAchievements.Clear();
        PlayerPrefs.Save();
    }
}
