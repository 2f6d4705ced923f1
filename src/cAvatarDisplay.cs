using UnityEngine;
using TMPro;
using ZendeNor;

/// <summary>
/// Shows one leaderboard player: their name in the chosen social service and a score, either the
/// all-time highscore or the score of a week (history index) of the leaderboard.
/// </summary>
public class cAvatarDisplay : MonoBehaviour
{
    // Text for the player's name; may be empty.
    public TextMeshProUGUI m_NameText;
    // Text for the score; may be empty.
    public TextMeshProUGUI m_ScoreText;

    public void ChangeSocialPlayer(cSocialPlayer player, eSocialType socialType, int historyIndex, cLeaderboardDisplay.eLeaderboardDisplayType displayType, string leaderboardName)
    {
        if (player == null)
        {
            return;
        }

        if (m_NameText != null)
        {
            m_NameText.text = player.GetFirstName(socialType);
        }

        if (displayType == cLeaderboardDisplay.eLeaderboardDisplayType.WEEKLY_SCORES)
        {
            UpdateScore(player.GetScore(leaderboardName, historyIndex));
        }
        else
        {
            UpdateScore(player.GetHighscore(leaderboardName));
        }
    }

    public void UpdateScore(int score)
    {
        if (m_ScoreText != null)
        {
            m_ScoreText.text = score.ToString();
        }
    }
}
