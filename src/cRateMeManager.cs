using UnityEngine;
using System;

/// <summary>
/// Singleton that decides, through its rules (cRateMeRules), when to open the rate me popup.
/// A player who rated or declined is not asked again until the next version; one who closed the
/// popup without answering is asked again when the re-request rules pass. The state is kept in
/// PlayerPrefs.
/// </summary>
public class cRateMeManager : MonoBehaviour
{
    private enum eState
    {
        NOT_ASKED,
        ASKED,
        ANSWERED
    }

    #region Variables
    private const string m_StateKey = "RateMeState";
    private const string m_LastAskedKey = "RateMeLastAskedTime";
    private const string m_VersionKey = "RateMeVersion";
    private const string m_AnsweredVersionKey = "RateMeAnsweredVersion";

    // Name of the rate me popup in the popup manager.
    public string m_PopupName = "popup_RateMe";
    // The app's version; running with another one than last time counts as a version upgrade.
    public string m_AppVersion = "1.0";

    // The rules: the cRateMeRules on this object.
    private cRateMeRules m_RateMeRules = null;
    #endregion

    #region Instance
    private static cRateMeManager m_Instance = null;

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
            return;
        }

        m_RateMeRules = GetComponent<cRateMeRules>();
    }

    public static cRateMeManager GetInstance()
    {
        return m_Instance;
    }
    #endregion

    void Start()
    {
        if (m_RateMeRules == null)
        {
            Debug.LogError("cRateMeManager: no rate me rules");
            return;
        }

        m_RateMeRules.SetupRules();

        // A new version clears the answer, so the player may be asked about it.
        string l_LastVersion = PlayerPrefs.GetString(m_VersionKey, string.Empty);
        if (l_LastVersion != m_AppVersion)
        {
            if (!string.IsNullOrEmpty(l_LastVersion))
            {
                m_RateMeRules.OnVersionUpgraded();
            }
            PlayerPrefs.SetString(m_VersionKey, m_AppVersion);
        }
    }

    public cRateMeRules GetRateMeRules()
    {
        return m_RateMeRules;
    }

    private eState GetState()
    {
        eState l_State = (eState)PlayerPrefs.GetInt(m_StateKey, (int)eState.NOT_ASKED);
        if (l_State == eState.ANSWERED && PlayerPrefs.GetString(m_AnsweredVersionKey, string.Empty) != m_AppVersion)
        {
            // Answered in an earlier version: waiting again.
            l_State = eState.ASKED;
        }
        return l_State;
    }

    /// <summary>
    /// True until the player has rated or declined in this version.
    /// </summary>
    public bool IsWaitingToBeAsked()
    {
        return GetState() != eState.ANSWERED;
    }

    /// <summary>
    /// Seconds since the popup was last opened; int.MaxValue when it never was.
    /// </summary>
    public int GetTimeSinceLastAsked()
    {
        if (!PlayerPrefs.HasKey(m_LastAskedKey))
        {
            return int.MaxValue;
        }
        long l_LastAsked = long.Parse(PlayerPrefs.GetString(m_LastAskedKey));
        long l_Seconds = GetNowInSeconds() - l_LastAsked;
        return (int)Math.Max(0L, Math.Min(l_Seconds, (long)int.MaxValue));
    }

    /// <summary>
    /// Opens the popup when the player is waiting to be asked and the matching rule passes.
    /// </summary>
    public void ShowRateMePopup()
    {
        if (m_RateMeRules == null || !IsWaitingToBeAsked())
        {
            return;
        }

        bool l_bPass = false;
        eState l_State = (eState)PlayerPrefs.GetInt(m_StateKey, (int)eState.NOT_ASKED);
        if (l_State == eState.NOT_ASKED)
        {
            l_bPass = m_RateMeRules.PassRulesForFirstRequest();
        }
        else if (l_State == eState.ANSWERED)
        {
            l_bPass = m_RateMeRules.PassRulesForNewVersionRequest();
        }
        else
        {
            l_bPass = m_RateMeRules.PassRulesForReRequest();
        }

        if (l_bPass && cPopupManager.GetInstance() != null)
        {
            Debug.Log("cRateMeManager: asking the player to rate");
            cPopupManager.GetInstance().OpenPopup(m_PopupName);
            PlayerPrefs.SetInt(m_StateKey, (int)eState.ASKED);
            PlayerPrefs.SetString(m_LastAskedKey, GetNowInSeconds().ToString());
        }
    }

    #region Player responses
    /// <summary>
    /// For the popup's rate button: not asked again in this version.
    /// </summary>
    public void PlayerResponse_Rate()
    {
        SetAnswered();
    }

    /// <summary>
    /// For the popup's no button: not asked again in this version.
    /// </summary>
    public void PlayerResponse_Decline()
    {
        SetAnswered();
    }

    private void SetAnswered()
    {
        PlayerPrefs.SetInt(m_StateKey, (int)eState.ANSWERED);
        PlayerPrefs.SetString(m_AnsweredVersionKey, m_AppVersion);
    }
    #endregion

    private static long GetNowInSeconds()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
