// Stands in for the in-house social library's (ZendeNor, also called FFSocial) Facebook manager: when the sign-in file (GAME_SIGNIN_FILE) signs the player in to Facebook, the manual-login and first-ever-login events are raised once ever (kept in PlayerPrefs); a share's success is raised by cSocialPlayerManager.ShareStory; no login rewards.
using System;
using UnityEngine;

namespace ZendeNor
{
	public class cFacebookManager : MonoBehaviour
	{
		public static event Action OnFBFirstEverLoginSuccess;
		public static event Action OnManualFBLoginCall;
		public static event Action OnShareStorySuccess;

		private const string m_FirstLoginKey = "ZendeNor_FacebookLoggedIn";

		private static cFacebookManager m_Instance = null;

		private bool m_bLoginChecked = false;

		void Awake()
		{
			if(m_Instance == null)
			{
				m_Instance = this;
				DontDestroyOnLoad(gameObject);
			}
			else
			{
				DestroyImmediate(gameObject);
			}
		}

		/// <summary>
		/// The listeners belong to this session: they go with it.
		/// </summary>
		void OnDestroy()
		{
			if(m_Instance == this)
			{
				OnFBFirstEverLoginSuccess = null;
				OnManualFBLoginCall = null;
				OnShareStorySuccess = null;
			}
		}

		public static cFacebookManager GetInstance()
		{
			return m_Instance;
		}

		/// <summary>
		/// The login happens on the first frame, once every listener has started.
		/// </summary>
		void Update()
		{
			if(m_bLoginChecked)
			{
				return;
			}
			m_bLoginChecked = true;

			if(cSocialPlayerManager.GetInstance() == null || !cSocialPlayerManager.GetInstance().IsConnetedToFacebook() || PlayerPrefs.HasKey(m_FirstLoginKey))
			{
				return;
			}
			PlayerPrefs.SetInt(m_FirstLoginKey, 1);
			PlayerPrefs.Save();
			Debug.Log("ZendeNor: first Facebook login");
			if(OnManualFBLoginCall != null)
			{
				OnManualFBLoginCall();
			}
			if(OnFBFirstEverLoginSuccess != null)
			{
				OnFBFirstEverLoginSuccess();
			}
		}

		internal static void ShareStorySucceeded()
		{
			if(OnShareStorySuccess != null)
			{
				OnShareStorySuccess();
			}
		}

		/// <summary>
		/// Login rewards come from the server's reward table; there is none.
		/// </summary>
		public void ProcessLoginRewards()
		{
		}
	}
}
