// Stands in for the in-house social library's (ZendeNor) Game Center manager: the player is authenticated when the sign-in file (GAME_SIGNIN_FILE) names them on the platform's service ("native"); the first-ever authentication is raised once ever (kept in PlayerPrefs); a challenge logs what it would send; Game Center is not shown.
using System;
using UnityEngine;

namespace ZendeNor
{
	public class cGameCenterManager : MonoBehaviour
	{
		public enum eLeaderboardPlayerScope
		{
			COLLECTION_FRIENDS_ONLY,
		}

		public class cLeaderboard
		{
			public string m_Name;
		}

		public static event Action OnFirstEverAuthenticatedSuccess;

		private const string m_FirstAuthenticatedKey = "ZendeNor_GameCenterAuthenticated";

		private static cGameCenterManager m_Instance = null;

		private bool m_bAuthenticationChecked = false;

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
				OnFirstEverAuthenticatedSuccess = null;
			}
		}

		public static cGameCenterManager GetInstance()
		{
			return m_Instance;
		}

		/// <summary>
		/// The authentication happens on the first frame, once every listener has started.
		/// </summary>
		void Update()
		{
			if(m_bAuthenticationChecked)
			{
				return;
			}
			m_bAuthenticationChecked = true;

			if(!IsAuthenticated() || PlayerPrefs.HasKey(m_FirstAuthenticatedKey))
			{
				return;
			}
			PlayerPrefs.SetInt(m_FirstAuthenticatedKey, 1);
			PlayerPrefs.Save();
			Debug.Log("ZendeNor: first Game Center authentication");
			if(OnFirstEverAuthenticatedSuccess != null)
			{
				OnFirstEverAuthenticatedSuccess();
			}
		}

		private bool IsAuthenticated()
		{
			return cSocialPlayerManager.GetInstance() != null && cSocialPlayerManager.GetInstance().IsConnectedToSocialService(eSocialType.SOCIAL_NATIVE);
		}

		/// <summary>
		/// No Game Center leaderboard IDs are known, so the leaderboard keeps the name asked for.
		/// </summary>
		public cLeaderboard GetLeaderboardWithName(string leaderboardName, bool friendsOnly, eLeaderboardPlayerScope scope)
		{
			cLeaderboard leaderboard = new cLeaderboard();
			leaderboard.m_Name = leaderboardName;
			return leaderboard;
		}

		public void CreateLeaderboardChallenge(string leaderboardName, string message)
		{
			if(!IsAuthenticated())
			{
				Debug.Log("ZendeNor: not authenticated with Game Center, no challenge sent on " + leaderboardName);
				return;
			}
			Debug.Log("ZendeNor: challenge sent to Game Center friends on " + leaderboardName + ": " + message);
		}

		public void LaunchGameCenter_Game()
		{
			Debug.Log("ZendeNor: not authenticated with Game Center, nothing to show");
		}
	}
}
