using UnityEngine;
using UnityEngine.iOS;
using System;

/// <summary>
/// Singleton that asks the player, through a popup and its rules (cLocalNotificationManagerRules),
/// whether the game may send local notifications; allowing registers for them with the device. A
/// player who declined is asked again when the re-request rules pass. The answer is kept in
/// PlayerPrefs.
/// </summary>
public class cLocalNotificationManager : MonoBehaviour
{
    private enum eState
    {
        NOT_ASKED,
        DENIED,
        ALLOWED
    }

    #region Variables
    private const string m_StateKey = "LocalNotificationState";
    private const string m_LastAskedKey = "LocalNotificationLastAskedTime";

    // Name of the permission popup in the popup manager.
    public string m_PopupName = "popup_LocalNotificationPermissions";

    // The rules: the cLocalNotificationManagerRules on this object.
    private cLocalNotificationManagerRules m_Rules = null;
    #endregion

    #region Instance
    private static cLocalNotificationManager m_Instance = null;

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

        m_Rules = GetComponent<cLocalNotificationManagerRules>();
    }

    public static cLocalNotificationManager GetInstance()
    {
        return m_Instance;
    }
    #endregion

    void Start()
    {
        if (m_Rules != null)
        {
            m_Rules.SetupRules();
        }
        else
        {
            Debug.LogError("cLocalNotificationManager: no local notification rules");
        }
    }

    public cLocalNotificationManagerRules GetLocalNotificationRules()
    {
        return m_Rules;
    }

    private eState GetState()
    {
        return (eState)PlayerPrefs.GetInt(m_StateKey, (int)eState.NOT_ASKED);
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
    /// Opens the permission popup unless the player allowed already, when the first-request or
    /// re-request rules pass.
    /// </summary>
    public void ShowLocalNotificationRequestPopup()
    {
        eState l_State = GetState();
        if (m_Rules == null || l_State == eState.ALLOWED)
        {
            return;
        }

        bool l_bPass = (l_State == eState.NOT_ASKED) ? m_Rules.PassRulesForFirstRequest() : m_Rules.PassRulesForReRequest();
        if (l_bPass && cPopupManager.GetInstance() != null)
        {
            Debug.Log("cLocalNotificationManager: asking for notification permission");
            cPopupManager.GetInstance().OpenPopup(m_PopupName);
            PlayerPrefs.SetString(m_LastAskedKey, GetNowInSeconds().ToString());
        }
    }

    #region Player responses
    public void PlayerResponse_AllowNotifications()
    {
        PlayerPrefs.SetInt(m_StateKey, (int)eState.ALLOWED);
        NotificationServices.RegisterForNotifications(NotificationType.Alert | NotificationType.Badge | NotificationType.Sound);
    }

    public void PlayerResponse_DenyNotifications()
    {
        PlayerPrefs.SetInt(m_StateKey, (int)eState.DENIED);
    }
    #endregion

    private static long GetNowInSeconds()
    {
        return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }
}
