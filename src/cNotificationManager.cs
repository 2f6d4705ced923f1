/*
 * Persistent queue that shows game pop-ups one at a time. Callers append sPopup entries through
 * the Add methods. Each frame, Update either starts the head popup, by filling its view, enabling
 * the manager canvas and playing the view's animation, or waits for that animation to stop and
 * then removes the head and hides the canvases. A head popup whose view is unassigned is dropped
 * instead of shown. Facebook welcome popups are queued after a manual login, but only after a
 * delay of at least 3 seconds and once the connection, the service refresh and the store sync have
 * settled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using ZendeNor;
using ElneRex;


public class cNotificationManager : MonoBehaviour
{
    /// <summary>
    /// Selects which view shows a queued popup in both Update and ShowNewNotification.
    /// </summary>
    public enum eNotificationType
    {
        NOTIFICATION_TYPE_MISSION,
        NOTIFICATION_TYPE_MISSION_SET_COMPLETE,
        NOTIFICATION_TYPE_ACHIEVEMENT,
        NOTIFICATION_TYPE_MONEY_REWARD,
        NOTIFICATION_TYPE_FACEBOOK_WELCOME,
        NOTIFICATION_TYPE_DAILY_CHALLENGE,
    };

    /// <summary>
    /// What name and description hold depends on the type: name is a currency ID for money rewards
    /// and daily challenges and a title otherwise. Facebook welcome popups leave every field empty.
    /// </summary>
    public struct sPopup
    {
        public eNotificationType m_Type;
        public string name;
        public string description;
        public string multiplier;
    };

    /// <summary>
    /// Each view is optional: a popup whose type has no assigned view is dropped when it reaches
    /// the head of the queue.
    /// </summary>
    public cMissionNotification m_MissionNotification;
    public cAchievementNotification m_AchievementNotification;
    public cMissionSetCompleteNotification m_MissionSetCompleteNotification;
    public cMoneyRewardNotification m_MoneyRewardNotification;
    public cFacebookWelcomeNotification m_FacebookWelcomeNotification;
    public cDailyChallengeNotification m_DailyChallengeNotification;

    // Other
    List<sPopup> notificationList = new List<sPopup>();
    /// <summary>
    /// True while the head of notificationList is on screen. The head is removed only as this goes
    /// back to false.
    /// </summary>
    bool m_NotificationShowing;
    /// <summary>
    /// The manager's own canvas, enabled while a popup shows.
    /// </summary>
    private Canvas m_Canvas;

    /// <summary>
    /// Seconds counted by the Facebook welcome delay. Because it starts at 0, the first welcome
    /// request is deferred by at least 3 seconds.
    /// </summary>
    float m_FBWelcomeTimer = 0;

    private static cNotificationManager m_sInstance = null;
    public static cNotificationManager GetInstance()
    {
        return cNotificationManager.m_sInstance;
    }

    private void Awake()
    {
        // The first instance survives scene loads. Any later one destroys its own GameObject at
        // once, so GetInstance returns the first.
        if (m_sInstance == null)
        {
            DontDestroyOnLoad(this.gameObject);
            m_sInstance = this;
        }
        else
        {
            DestroyImmediate(this.gameObject);
        }
    }

    // Use this for initialization
    void Start()
    {
        m_Canvas = GetComponent<Canvas>();
        // There is no null check here, so a Canvas on this GameObject is a precondition.
        m_Canvas.enabled = false;

        // A manual Facebook login queues a welcome popup through the delayed path in
        // AddNewFacebookWelcomePopup.
        cFacebookManager.OnManualFBLoginCall += AddNewFacebookWelcomePopup;
    }

    // Update is called once per frame
    void Update()
    {
        // stopAnimation stays true while the head popup's animation is still playing. It turns
        // false once the animation has ended or the view is missing, and that ends the popup. The
        // view's m_Animation is read without a null check.
        bool stopAnimation = true;
        if (m_NotificationShowing)
        {
            switch(notificationList[0].m_Type)
            {
                case eNotificationType.NOTIFICATION_TYPE_MONEY_REWARD:
                    {
                        if (m_MoneyRewardNotification == null || !m_MoneyRewardNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
                case eNotificationType.NOTIFICATION_TYPE_MISSION:
                    {
                        if (m_MissionNotification == null || !m_MissionNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
                case eNotificationType.NOTIFICATION_TYPE_MISSION_SET_COMPLETE:
                    {
                        if (m_MissionSetCompleteNotification == null || !m_MissionSetCompleteNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
                case eNotificationType.NOTIFICATION_TYPE_ACHIEVEMENT:
                    {
                        if (m_AchievementNotification == null || !m_AchievementNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
                case eNotificationType.NOTIFICATION_TYPE_FACEBOOK_WELCOME:
                    {
                        if (m_FacebookWelcomeNotification == null || !m_FacebookWelcomeNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
                case eNotificationType.NOTIFICATION_TYPE_DAILY_CHALLENGE:
                    {
                        if (m_DailyChallengeNotification == null || !m_DailyChallengeNotification.m_Animation.isPlaying)
                        {
                            stopAnimation = false;
                        }
                    }
                    break;
            }
                    
            // Removing the head here lets the next Update call ShowNewNotification, so one popup
            // shows at a time, in queue order.
            if (!stopAnimation)
            {
                m_NotificationShowing = false;
                notificationList.RemoveAt(0);
                m_Canvas.enabled = false;
                DisableCanvases();
            }
        }
        else
        {
            // A queued pop-up whose view is not assigned is dropped, so it does not block the
            // pop-ups behind it.
            ShowNewNotification();
        }
    }

    private void ShowNewNotification()
    {
        if (!m_NotificationShowing)
        {
            if (notificationList.Count > 0)
            {
                // Each case fills its view from the head popup, enables the manager canvas and
                // plays the view's animation, which Update then polls.
                switch(notificationList[0].m_Type)
                {
                    case eNotificationType.NOTIFICATION_TYPE_MISSION:
                        {
                            if (m_MissionNotification != null)
                            {
                                m_Canvas.enabled = true;
                                m_MissionNotification.SetUpNotification(notificationList[0]);
                                m_MissionNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                    case eNotificationType.NOTIFICATION_TYPE_MISSION_SET_COMPLETE:
                        {
                            if (m_MissionSetCompleteNotification != null)
                            {
                                m_Canvas.enabled = true;
                                m_MissionSetCompleteNotification.SetUpNotification(notificationList[0]);
                                m_MissionSetCompleteNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                    case eNotificationType.NOTIFICATION_TYPE_ACHIEVEMENT:
                        {
                            if (m_AchievementNotification != null)
                            {
                                m_Canvas.enabled = true;
                                m_AchievementNotification.SetUpNotification(notificationList[0]);
                                m_AchievementNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                    case eNotificationType.NOTIFICATION_TYPE_MONEY_REWARD:
                        {
                            if (m_MoneyRewardNotification != null)
                            {
                                m_Canvas.enabled = true;
                                m_MoneyRewardNotification.SetUpNotification(notificationList[0]);
                                m_MoneyRewardNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                    case eNotificationType.NOTIFICATION_TYPE_FACEBOOK_WELCOME:
                        {
                            if (m_FacebookWelcomeNotification != null)
                            {
                                m_Canvas.enabled = true;
                                // The welcome view reads the first name from the social player
                                // manager, not from the popup.
                                m_FacebookWelcomeNotification.SetUpNotification();
                                m_FacebookWelcomeNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                    case eNotificationType.NOTIFICATION_TYPE_DAILY_CHALLENGE:
                        {
                            if (m_DailyChallengeNotification != null)
                            {
                                m_Canvas.enabled = true;
                                m_DailyChallengeNotification.SetUpNotification(notificationList[0]);
                                m_DailyChallengeNotification.m_Animation.Play();

                                m_NotificationShowing = true;
                            }
                        }
                        break;
                }

                if (!m_NotificationShowing)
                {
                    notificationList.RemoveAt(0);
                }
            }
        }
    }

    private void DisableCanvases()
    {
        // Hides each assigned view's own canvas; Update switches off the manager canvas just
        // before calling this.
        if (m_MissionNotification != null) m_MissionNotification.DisableCanvas();
        if (m_MissionSetCompleteNotification != null) m_MissionSetCompleteNotification.DisableCanvas();
        if (m_AchievementNotification != null) m_AchievementNotification.DisableCanvas();
        if (m_FacebookWelcomeNotification != null) m_FacebookWelcomeNotification.DisableCanvas();
    }


    public void AddNewMissionPopup( string title, string description )
    {
        sPopup popup;
        popup = new sPopup();
        popup.m_Type = eNotificationType.NOTIFICATION_TYPE_MISSION;

        popup.name = title;
        popup.description = description;

        // Popups are appended, so they show in the order they were added.
        notificationList.Add(popup);
    }

    public void AddNewMissionSetCompletePopup(string title, string description, string multiplier )
    {
        sPopup popup;
        popup = new sPopup();
        popup.m_Type = eNotificationType.NOTIFICATION_TYPE_MISSION_SET_COMPLETE;

        popup.name = title;
        popup.description = description;
        // The multiplier is stored as already-formatted text.
        popup.multiplier = multiplier;

        notificationList.Add(popup);
    }

    public void AddNewAchievementPopup( string title )
    {
        sPopup popup;
        popup = new sPopup();
        popup.m_Type = eNotificationType.NOTIFICATION_TYPE_ACHIEVEMENT;

        popup.name = title;

        notificationList.Add(popup);
    }

    public void AddNeMoneyRewardPopup(string currencyID, int amount)
    {
        sPopup popup;
        popup = new sPopup();
        popup.m_Type = eNotificationType.NOTIFICATION_TYPE_MONEY_REWARD;

        popup.name = currencyID;
        // Any ID other than "currency_microfilms" is named Gem, and only amounts above 1 take a
        // plural. So ("currency_microfilms", 3) gives "You have received 3 Microfilms" and
        // ("currency_gems", 1) gives "You have received 1 Gem".
        string currencyName = "Gem";
        if (currencyID == "currency_microfilms")
        {
            currencyName = "Microfilm";
        }

        if (amount > 1)
        {
            currencyName = currencyName + "s";
        }

        string valToReplace = "You have received " + amount.ToString() + " " + currencyName;

        popup.description = valToReplace;

        notificationList.Add(popup);
    }

    public void AddDailyChallengePopup(string currencyID, int amount)
    {
        sPopup popup;
        popup = new sPopup();
        popup.m_Type = eNotificationType.NOTIFICATION_TYPE_DAILY_CHALLENGE;

        // The currency ID and amount are stored, though the daily challenge view's
        // SetUpNotification does not read them.
        popup.name = currencyID;

        popup.description = amount.ToString();

        notificationList.Add(popup);
    }

    /// <summary>
    /// Waits until m_FBWelcomeTimer reaches 3 seconds, then for the Facebook connection, the
    /// service refresh and the store sync, and finally calls AddNewFacebookWelcomePopup again,
    /// which rechecks the connection and first name before queuing.
    /// </summary>
    IEnumerator AddNewFacebookWelcomeDelay()
    {
        // The timer is a shared field: every running delay adds to the same value, and
        // AddNewFacebookWelcomePopup resets it to 0 after queuing.
        while (m_FBWelcomeTimer < 3)
        {
            m_FBWelcomeTimer += Time.deltaTime;
            yield return null;
        }

        while (!cSocialPlayerManager.GetInstance().IsConnetedToFacebook())
        {
            yield return null;
        }

        while (cSocialPlayerManager.GetInstance().IsWaitingForServiceRefresh(eSocialType.SOCIAL_FACEBOOK))
        {
            yield return null;
        }

        while (cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
        {
            yield return null;
        }

        AddNewFacebookWelcomePopup();
        yield return null;
    }

    public void AddNewFacebookWelcomePopup()
    {
        // If it is too early or a refresh is pending, the work is handed to the coroutine, which
        // comes back here once ready.
        if (cSocialPlayerManager.GetInstance().IsWaitingForServiceRefresh(eSocialType.SOCIAL_FACEBOOK) || m_FBWelcomeTimer < 3f)
        {
            StartCoroutine(AddNewFacebookWelcomeDelay());
            return;
        }

        if (cSocialPlayerManager.GetInstance().IsConnetedToFacebook())
        {
            // Nothing is queued without a first name. The timer is then left as it is, so a later
            // request skips the delay.
            if (!string.IsNullOrEmpty(cSocialPlayerManager.GetInstance().GetMe().GetFirstName(eSocialType.SOCIAL_FACEBOOK)))
            {
                // Resetting the timer makes the next welcome request wait another 3 seconds.
                m_FBWelcomeTimer = 0;

                sPopup popup;
                popup = new sPopup();
                popup.m_Type = eNotificationType.NOTIFICATION_TYPE_FACEBOOK_WELCOME;
                notificationList.Add(popup);
            }
        }
    }
}
