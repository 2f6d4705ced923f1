// Stands in for the in-house social library's (ZendeNor, also called FFSocial) player manager: who is signed in (Facebook, the platform's service) and their friends with their scores come from the JSON file named by GAME_SIGNIN_FILE (default: none, nobody signed in, no friends); the local player ("me") keeps the highscores the game reports; a share logs what it would post.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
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

		public const string m_SignInFileSetting = "GAME_SIGNIN_FILE";

		// The week whose results were last shown, per leaderboard.
		private const string m_WeeklyResultsShownKeyPrefix = "ZendeNor_WeeklyResultsShown_";

		private static cSocialPlayerManager m_Instance = null;

		private cSocialPlayer m_Me = new cSocialPlayer(true);

		// Me and the friends of the sign-in file, in the order of the last sort.
		private List<cSocialPlayer> m_Players = new List<cSocialPlayer>();

		private Dictionary<string, cLeaderboardMode> m_LeaderboardModes = new Dictionary<string, cLeaderboardMode>();

		#region Init

		void Awake()
		{
			if(m_Instance == null)
			{
				m_Instance = this;
				DontDestroyOnLoad(gameObject);
				m_Players.Add(m_Me);
				ReadSignInFile(Environment.GetEnvironmentVariable(m_SignInFileSetting));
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

		/// <summary>
		/// The file is me ("facebook", "native", "highscores", "weekly", see cSocialPlayer.Read)
		/// with "friends": a list of players of the same form.
		/// </summary>
		private void ReadSignInFile(string path)
		{
			if(string.IsNullOrEmpty(path))
			{
				return;
			}
			try
			{
				using(JsonDocument document = JsonDocument.Parse(File.ReadAllText(path)))
				{
					m_Me.Read(document.RootElement);
					JsonElement friends;
					if(document.RootElement.TryGetProperty("friends", out friends))
					{
						foreach(JsonElement friend in friends.EnumerateArray())
						{
							cSocialPlayer player = new cSocialPlayer(false);
							player.Read(friend);
							m_Players.Add(player);
						}
					}
				}
				Debug.Log("ZendeNor: signed in from " + path + ": Facebook '" + m_Me.GetFirstName(eSocialType.SOCIAL_FACEBOOK) + "', native '"
					+ m_Me.GetFirstName(eSocialType.SOCIAL_NATIVE) + "', " + (m_Players.Count - 1) + " friends");
			}
			catch(Exception e)
			{
				Debug.LogError("ZendeNor: can't read sign-in file " + path + ": " + e.Message);
			}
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
			int count = 0;
			for(int i = 0; i < m_Players.Count; ++i)
			{
				if(IsPlayerOnAnyService(m_Players[i], types))
				{
					++count;
				}
			}
			return count;
		}

		/// <summary>
		/// The index counts only the players on one of the given services; null past the end.
		/// </summary>
		public cSocialPlayer GetPlayerAtIndexForSocialService(int index, eSocialType[] types)
		{
			for(int i = 0; i < m_Players.Count; ++i)
			{
				if(IsPlayerOnAnyService(m_Players[i], types) && index-- == 0)
				{
					return m_Players[i];
				}
			}
			return null;
		}

		public void SortListByAllTimeHighScore(string leaderboardName, eEqualResult equalResult)
		{
			SortList(leaderboardName, -1);
		}

		/// <summary>
		/// Best first by the highscore (historyIndex -1) or a week's score; on equal scores me first,
		/// the others keep their order.
		/// </summary>
		private void SortList(string leaderboardName, int historyIndex)
		{
			for(int i = 1; i < m_Players.Count; ++i)
			{
				cSocialPlayer player = m_Players[i];
				int score = GetSortScore(player, leaderboardName, historyIndex);
				int j = i - 1;
				while(j >= 0 && (GetSortScore(m_Players[j], leaderboardName, historyIndex) < score
					|| (player == m_Me && GetSortScore(m_Players[j], leaderboardName, historyIndex) == score)))
				{
					m_Players[j + 1] = m_Players[j];
					j--;
				}
				m_Players[j + 1] = player;
			}
		}

		private int GetSortScore(cSocialPlayer player, string leaderboardName, int historyIndex)
		{
			return historyIndex < 0 ? player.GetHighscore(leaderboardName) : player.GetScore(leaderboardName, historyIndex);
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
		/// The sign-in file is read at start, so no refresh is ever waited for.
		/// </summary>
		public bool IsWaitingForServiceRefresh(eSocialType type)
		{
			return false;
		}

		/// <summary>
		/// Sharing needs a Facebook sign-in: the story is logged as it would be posted, and the
		/// share succeeds.
		/// </summary>
		public bool ShareStory(string storyID, string placeholder, string value, string analyticsID)
		{
			if(!IsConnetedToFacebook())
			{
				Debug.Log("ZendeNor: not signed in to Facebook, story " + storyID + " is not shared");
				return false;
			}
			Debug.Log("ZendeNor: shared story " + storyID + " on Facebook for " + m_Me.GetFirstName(eSocialType.SOCIAL_FACEBOOK) + ": " + placeholder + " = " + value + " (" + analyticsID + ")");
			cFacebookManager.ShareStorySucceeded();
			return true;
		}

		#endregion

		#region Weekly tournament

		/// <summary>
		/// Signed in to Facebook, last week's results (index 1) are to be shown once a week when a
		/// Facebook player scored in that week; the players are then in that week's order.
		/// </summary>
		public cLeaderboardMode GetLeaderboardMode(string leaderboardName)
		{
			cLeaderboardMode mode;
			if(!m_LeaderboardModes.TryGetValue(leaderboardName, out mode))
			{
				mode = new cLeaderboardMode();
				m_LeaderboardModes[leaderboardName] = mode;
				if(IsConnetedToFacebook() && PlayerPrefs.GetInt(m_WeeklyResultsShownKeyPrefix + leaderboardName, -1) != cSocialPlayer.GetWeekNumber())
				{
					eSocialType[] facebook = new eSocialType[] { eSocialType.SOCIAL_FACEBOOK };
					for(int i = 0; i < GetNumberOfSocialPlayersForSocialService(facebook); ++i)
					{
						if(GetPlayerAtIndexForSocialService(i, facebook).GetScore(leaderboardName, 1) > 0)
						{
							mode.ShowWeeklyLeaderboardIndex = 1;
							SortList(leaderboardName, 1);
							break;
						}
					}
				}
			}
			return mode;
		}

		public int GetShowWeeklyResultsIndex(string leaderboardName)
		{
			return GetLeaderboardMode(leaderboardName).ShowWeeklyLeaderboardIndex;
		}

		public bool ShouldShowWeeklyResults(string leaderboardName)
		{
			return GetShowWeeklyResultsIndex(leaderboardName) >= 0;
		}

		/// <summary>
		/// The results were shown: not again this week (kept in PlayerPrefs).
		/// </summary>
		public void ResetWeeklyResultsIndex(string leaderboardName)
		{
			GetLeaderboardMode(leaderboardName).ShowWeeklyLeaderboardIndex = -1;
			PlayerPrefs.SetInt(m_WeeklyResultsShownKeyPrefix + leaderboardName, cSocialPlayer.GetWeekNumber());
			PlayerPrefs.Save();
		}

		#endregion
	}
}
