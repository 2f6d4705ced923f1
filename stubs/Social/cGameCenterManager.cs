// Stands in for the in-house social library's (ZendeNor) Game Center manager: the player is never authenticated, so no challenge is sent and Game Center is not shown.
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

		private static cGameCenterManager m_Instance = null;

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

		public static cGameCenterManager GetInstance()
		{
			return m_Instance;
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
			Debug.Log("ZendeNor: not authenticated with Game Center, no challenge sent on " + leaderboardName);
		}

		public void LaunchGameCenter_Game()
		{
			Debug.Log("ZendeNor: not authenticated with Game Center, nothing to show");
		}
	}
}
