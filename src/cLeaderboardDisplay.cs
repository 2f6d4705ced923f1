using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;
using ZendeNor;

/// <summary>
/// A leaderboard table: one cAvatarDisplay row per player of the chosen social services, best
/// score first, for all-time highscores or for one week (history index) of weekly scores. After a
/// refresh m_OnRefreshFinished is invoked (e.g. the weekly popup's ActionAfterRefresh).
/// </summary>
public class cLeaderboardDisplay : MonoBehaviour
{
    public enum eLeaderboardDisplayType
    {
        ALL_TIME_HIGHSCORES,
        WEEKLY_SCORES
    }

    #region Variables
    public string m_LeaderboardName = "Main";
    // Which week of weekly scores is shown: 0 is the current one.
    public int m_HistoryIndex = 0;
    public eLeaderboardDisplayType m_DisplayType = eLeaderboardDisplayType.WEEKLY_SCORES;
    // The social services whose players are listed; the first one names a player connected to none.
    public eSocialType[] m_SocialTypes = new eSocialType[] { eSocialType.SOCIAL_SELF };
    // The rows, top first; rows without a player are switched off.
    public cAvatarDisplay[] m_Rows = new cAvatarDisplay[0];
    public UnityEvent m_OnRefreshFinished = new UnityEvent();

    private int m_RefreshedHistoryIndex = -1;
    #endregion

    public List<eSocialType> GetSocialTypes()
    {
        return new List<eSocialType>(m_SocialTypes);
    }

    public void SetHistoryIndex(int historyIndex)
    {
        m_HistoryIndex = historyIndex;
    }

    /// <summary>
    /// Rebuilds the rows from the social player manager. Without bForce a table already built for
    /// the same week is kept; the finished event is invoked either way.
    /// </summary>
    public void RequestRefresh(bool bForce)
    {
        if ((bForce || m_RefreshedHistoryIndex != m_HistoryIndex) && cSocialPlayerManager.GetInstance() != null)
        {
            List<cSocialPlayer> l_Players = new List<cSocialPlayer>();
            int l_iCount = cSocialPlayerManager.GetInstance().GetNumberOfSocialPlayersForSocialService(m_SocialTypes);
            for (int i = 0; i < l_iCount; i++)
            {
                cSocialPlayer l_Player = cSocialPlayerManager.GetInstance().GetPlayerAtIndexForSocialService(i, m_SocialTypes);
                if (l_Player != null)
                {
                    l_Players.Add(l_Player);
                }
            }

            // Best score first; equal scores keep the manager's order.
            for (int i = 1; i < l_Players.Count; i++)
            {
                cSocialPlayer l_Player = l_Players[i];
                int j = i - 1;
                while (j >= 0 && GetScore(l_Players[j]) < GetScore(l_Player))
                {
                    l_Players[j + 1] = l_Players[j];
                    j--;
                }
                l_Players[j + 1] = l_Player;
            }

            for (int i = 0; i < m_Rows.Length; i++)
            {
                if (m_Rows[i] == null)
                {
                    continue;
                }
                bool l_bUsed = i < l_Players.Count;
                m_Rows[i].gameObject.SetActive(l_bUsed);
                if (l_bUsed)
                {
                    m_Rows[i].ChangeSocialPlayer(l_Players[i], GetSocialType(l_Players[i]), m_HistoryIndex, m_DisplayType, m_LeaderboardName);
                }
            }

            m_RefreshedHistoryIndex = m_HistoryIndex;
        }

        m_OnRefreshFinished.Invoke();
    }

    private int GetScore(cSocialPlayer player)
    {
        if (m_DisplayType == eLeaderboardDisplayType.WEEKLY_SCORES)
        {
            return player.GetScore(m_LeaderboardName, m_HistoryIndex);
        }
        return player.GetHighscore(m_LeaderboardName);
    }

    /// <summary>
    /// The first listed external service the player is connected to, else the first listed one.
    /// </summary>
    private eSocialType GetSocialType(cSocialPlayer player)
    {
        for (int i = 0; i < m_SocialTypes.Length; i++)
        {
            if (m_SocialTypes[i] != eSocialType.SOCIAL_SELF && player.IsConnectedToSocialService(m_SocialTypes[i]))
            {
                return m_SocialTypes[i];
            }
        }
        return m_SocialTypes.Length > 0 ? m_SocialTypes[0] : eSocialType.SOCIAL_SELF;
    }
}
