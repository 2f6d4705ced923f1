// Stands in for the in-house social library's (ZendeNor, also called FFSocial) player manager: nobody is signed in, no friends; the local player ("me") keeps the highscores the game reports.
using System.Collections.Generic;
using UnityEngine;

namespace ZendeNor
{
	public class cSocialPlayerManager : MonoBehaviour
	{
		public enum eEqualResult
		{
			ME_FIRST,
		}

		/// <summary>
		/// Per leaderboard: which week of the weekly tournament should be shown, -1 for none.
		/// </summary>
		public class cLeaderboardMode
		{
			public int ShowWeeklyLeaderboardIndex = -1;
		}

		private static cSocialPlayerManager m_Instance = null;

		// Without a signed-in service the only listed player is me.
		private cSocialPlayer m_Me = new cSocialPlayer();

		private Dictionary<string, cLeaderboardMode> m_LeaderboardModes = new Dictionary<string, cLeaderboardMode>();

		#region Init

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

		public static cSocialPlayerManager GetInstance()
		{
			return m_Instance;
		}

		#endregion

		#region Players

		public cSocialPlayer GetMe()
		{
			return m_Me;
		}

		/// <summary>
		/// The leaderboard keeps the best score, so a lower score leaves it as it is.
		/// </summary>
		public void UpdateMyScore(int score, string leaderboardName)
		{
			m_Me.ReportScore(score, leaderboardName);
		}

		public int GetNumberOfSocialPlayersForSocialService(eSocialType[] types)
		{
			return IsPlayerOnAnyService(m_Me, types) ? 1 : 0;
		}

		/// <summary>
		/// The index counts only the players on one of the given services; null past the end.
		/// </summary>
		public cSocialPlayer GetPlayerAtIndexForSocialService(int index, eSocialType[] types)
		{
			return index == 0 && IsPlayerOnAnyService(m_Me, types) ? m_Me : null;
		}

		/// <summary>
		/// Only me is listed, so the list is already in order.
		/// </summary>
		public void SortListByAllTimeHighScore(string leaderboardName, eEqualResult equalResult)
		{
		}

		private bool IsPlayerOnAnyService(cSocialPlayer player, eSocialType[] types)
		{
			if(types == null)
			{
				return false;
			}
			for(int i = 0; i < types.Length; ++i)
			{
				if(player.IsConnectedToSocialService(types[i]))
				{
					return true;
				}
			}
			return false;
		}

		#endregion

		#region Services

		public bool IsConnectedToSocialService(eSocialType type)
		{
			return m_Me.IsConnectedToSocialService(type);
		}

		public bool IsConnetedToFacebook()
		{
			return IsConnectedToSocialService(eSocialType.SOCIAL_FACEBOOK);
		}

		/// <summary>
		/// A refresh is only waited for while signed in, so never.
		/// </summary>
		public bool IsWaitingForServiceRefresh(eSocialType type)
		{
			return false;
		}

		/// <summary>
		/// Sharing needs a signed-in Facebook session: nothing is shared.
		/// </summary>
		public bool ShareStory(string storyID, string placeholder, string value, string analyticsID)
		{
			Debug.Log("ZendeNor: not signed in to Facebook, story " + storyID + " is not shared");
			return false;
		}

		#endregion

		#region Weekly tournament

		public cLeaderboardMode GetLeaderboardMode(string leaderboardName)
		{
			cLeaderboardMode mode;
			if(!m_LeaderboardModes.TryGetValue(leaderboardName, out mode))
			{
				mode = new cLeaderboardMode();
				m_LeaderboardModes[leaderboardName] = mode;
			}
			return mode;
		}

		/// <summary>
		/// Weekly results come from the server; without one there are none to show (-1).
		/// </summary>
		public int GetShowWeeklyResultsIndex(string leaderboardName)
		{
			return GetLeaderboardMode(leaderboardName).ShowWeeklyLeaderboardIndex;
		}

		public bool ShouldShowWeeklyResults(string leaderboardName)
		{
			return GetShowWeeklyResultsIndex(leaderboardName) >= 0;
		}

		public void ResetWeeklyResultsIndex(string leaderboardName)
		{
			GetLeaderboardMode(leaderboardName).ShowWeeklyLeaderboardIndex = -1;
		}

		#endregion
	}
}
