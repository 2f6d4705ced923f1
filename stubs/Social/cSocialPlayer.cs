// Stands in for the in-house social library's (ZendeNor) player: the local player ("me") or a friend from the sign-in file (GAME_SIGNIN_FILE): a first name per signed-in service and the server's all-time and weekly scores; me also keeps the scores the game reports in PlayerPrefs.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace ZendeNor
{
	public class cSocialPlayer
	{
		private const string m_HighscoreKeyPrefix = "ZendeNor_Highscore_";
		private const string m_WeeklyKeyPrefix = "ZendeNor_Weekly_";

		// A Monday: the weeks of the tournament run from Monday 00:00 UTC.
		private static readonly DateTime m_FirstMonday = new DateTime(1970, 1, 5, 0, 0, 0, DateTimeKind.Utc);

		private bool m_bIsMe;

		// First name per service the player is on; me is always on SOCIAL_SELF.
		private Dictionary<eSocialType, string> m_FirstNames = new Dictionary<eSocialType, string>();

		// The server's scores per leaderboard: the best of all time, and one per week, this week first.
		private Dictionary<string, int> m_Highscores = new Dictionary<string, int>();
		private Dictionary<string, int[]> m_WeeklyScores = new Dictionary<string, int[]>();

		internal cSocialPlayer(bool isMe)
		{
			m_bIsMe = isMe;
			if(isMe)
			{
				m_FirstNames[eSocialType.SOCIAL_SELF] = string.Empty;
			}
		}

		/// <summary>
		/// Weeks since the first Monday of 1970; the current week's number.
		/// </summary>
		internal static int GetWeekNumber()
		{
			return (int)((DateTime.UtcNow - m_FirstMonday).TotalDays / 7.0);
		}

		/// <summary>
		/// Takes the player's entry of the sign-in file: "facebook" and "native" (first names on
		/// those services), "highscores" ({ leaderboard: score }) and "weekly" ({ leaderboard: [this
		/// week, last week, ...] }).
		/// </summary>
		internal void Read(JsonElement player)
		{
			JsonElement value;
			if(player.TryGetProperty("facebook", out value))
			{
				m_FirstNames[eSocialType.SOCIAL_FACEBOOK] = value.GetString();
			}
			if(player.TryGetProperty("native", out value))
			{
				m_FirstNames[eSocialType.SOCIAL_NATIVE] = value.GetString();
			}
			if(player.TryGetProperty("highscores", out value))
			{
				foreach(JsonProperty board in value.EnumerateObject())
				{
					m_Highscores[board.Name] = board.Value.GetInt32();
				}
			}
			if(player.TryGetProperty("weekly", out value))
			{
				foreach(JsonProperty board in value.EnumerateObject())
				{
					List<int> scores = new List<int>();
					foreach(JsonElement score in board.Value.EnumerateArray())
					{
						scores.Add(score.GetInt32());
					}
					m_WeeklyScores[board.Name] = scores.ToArray();
				}
			}
		}

		#region Scores

		/// <summary>
		/// The best score on this leaderboard, 0 when there is none; for me the better of the
		/// server's and the kept one.
		/// </summary>
		public int GetHighscore(string leaderboardName)
		{
			int highscore;
			m_Highscores.TryGetValue(leaderboardName, out highscore);
			if(m_bIsMe)
			{
				highscore = Mathf.Max(highscore, PlayerPrefs.GetInt(m_HighscoreKeyPrefix + leaderboardName, 0));
			}
			return highscore;
		}

		/// <summary>
		/// Keeps the score when it beats the highscore, and when it beats this week's score.
		/// </summary>
		internal void ReportScore(int score, string leaderboardName)
		{
			string weeklyKey = m_WeeklyKeyPrefix + leaderboardName + "_" + GetWeekNumber();
			if(score > PlayerPrefs.GetInt(weeklyKey, 0))
			{
				PlayerPrefs.SetInt(weeklyKey, score);
				PlayerPrefs.Save();
			}
			if(score > GetHighscore(leaderboardName))
			{
				PlayerPrefs.SetInt(m_HighscoreKeyPrefix + leaderboardName, score);
				PlayerPrefs.Save();
				Debug.Log("ZendeNor: new highscore " + score + " on leaderboard " + leaderboardName);
			}
		}

		/// <summary>
		/// The score of a week (0 this week, 1 last week, ...), 0 when there is none; for me the
		/// better of the server's and the kept one.
		/// </summary>
		public int GetScore(string leaderboardName, int historyIndex)
		{
			int score = 0;
			int[] weekly;
			if(m_WeeklyScores.TryGetValue(leaderboardName, out weekly) && historyIndex >= 0 && historyIndex < weekly.Length)
			{
				score = weekly[historyIndex];
			}
			if(m_bIsMe)
			{
				score = Mathf.Max(score, PlayerPrefs.GetInt(m_WeeklyKeyPrefix + leaderboardName + "_" + (GetWeekNumber() - historyIndex), 0));
			}
			return score;
		}

		/// <summary>
		/// Would fetch a past week's score from the server; the server's scores were read at sign-in.
		/// </summary>
		public void ForceScoreUpdate(int score, string leaderboardName, int historyIndex)
		{
		}

		#endregion

		#region Services

		/// <summary>
		/// Me is on SOCIAL_SELF; anyone is on the services the sign-in file names them on.
		/// </summary>
		public bool IsConnectedToSocialService(eSocialType type)
		{
			return m_FirstNames.ContainsKey(type);
		}

		/// <summary>
		/// The first name on a service, empty when the player is not on it.
		/// </summary>
		public string GetFirstName(eSocialType type)
		{
			string name;
			if(m_FirstNames.TryGetValue(type, out name) && name != null)
			{
				return name;
			}
			return string.Empty;
		}

		#endregion
	}
}
