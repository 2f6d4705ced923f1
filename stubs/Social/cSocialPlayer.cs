// Stands in for the in-house social library's (ZendeNor) player: only the local player exists, signed in nowhere; their highscores are kept in PlayerPrefs, a week's score forced on them is kept for the session.
using System.Collections.Generic;
using UnityEngine;

namespace ZendeNor
{
	public class cSocialPlayer
	{
		private const string m_HighscoreKeyPrefix = "ZendeNor_Highscore_";

		#region Scores

		/// <summary>
		/// The best score reported for this leaderboard, 0 when none was reported yet.
		/// </summary>
		public int GetHighscore(string leaderboardName)
		{
			return PlayerPrefs.GetInt(m_HighscoreKeyPrefix + leaderboardName, 0);
		}

		/// <summary>
		/// Keeps the score only when it beats the stored highscore.
		/// </summary>
		internal void ReportScore(int score, string leaderboardName)
		{
			if(score > GetHighscore(leaderboardName))
			{
				PlayerPrefs.SetInt(m_HighscoreKeyPrefix + leaderboardName, score);
				PlayerPrefs.Save();
				Debug.Log("ZendeNor: new highscore " + score + " on leaderboard " + leaderboardName);
			}
		}

		// Weekly scores come from the server; there is none, so a week has only the score forced on it.
		private Dictionary<string, int> m_WeeklyScores = new Dictionary<string, int>();

		/// <summary>
		/// The score of a week (0 the current one), 0 when none.
		/// </summary>
		public int GetScore(string leaderboardName, int historyIndex)
		{
			int score;
			return m_WeeklyScores.TryGetValue(leaderboardName + "/" + historyIndex, out score) ? score : 0;
		}

		/// <summary>
		/// Sets the score of a week.
		/// </summary>
		public void ForceScoreUpdate(int score, string leaderboardName, int historyIndex)
		{
			m_WeeklyScores[leaderboardName + "/" + historyIndex] = score;
		}

		#endregion

		#region Services

		/// <summary>
		/// The local player is signed in to no service: only SOCIAL_SELF holds.
		/// </summary>
		public bool IsConnectedToSocialService(eSocialType type)
		{
			return type == eSocialType.SOCIAL_SELF;
		}

		/// <summary>
		/// Names come from a signed-in service, so there is none.
		/// </summary>
		public string GetFirstName(eSocialType type)
		{
			return string.Empty;
		}

		#endregion
	}
}
