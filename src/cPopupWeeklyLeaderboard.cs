/*
 * Shows the results of a past week's leaderboard and grants the player's prize. UpdateContents
 * sets the no-award text, forces scores of 0 for the player into earlier history slots, then
 * points the child leaderboard at the results week and requests a refresh. ActionAfterRefresh
 * counts positive scores and shows the not-enough-friends text when the tournament's minimum isn't
 * met. Otherwise it awards by the player's position, then resets the results index and requests a
 * data upload. ClosePopup asks the tournament manager to give the reward.
 */
using UnityEngine;

using System.Collections.Generic;
using TMPro;

using ZendeNor;

public class cPopupWeeklyLeaderboard : cPopupBase
{
    public TextMeshProUGUI m_RewardText;
    public string m_RewardTextWhenNoAward = "You didn't win this week. Try again next week.";
    public string m_RewardTextNotEnoughFriends = "Play against more friends to win prizes.";
    public string m_RewardTextWithReward = "You've won";
    public int m_MinNumberOfPlayersRequired = 3;

    /// <summary>
    /// Copied from the child leaderboard in UpdateContents; ActionAfterRefresh uses it to reset the
    /// weekly index, so UpdateContents must run first.
    /// </summary>
    private string m_LeaderboardName = string.Empty;

    public override bool SetupPopup()
    {
        UpdateContents();
        return true;
    }

    protected override void UpdateContents()
    {
        if (cSocialPlayerManager.GetInstance() != null)
        {
            if (m_RewardText != null)
            {
                m_RewardText.text = m_RewardTextWhenNoAward;
            }

            // A cLeaderboardDisplay child is required, since it is used without a null check.
            cLeaderboardDisplay leaderboard = GetComponentInChildren<cLeaderboardDisplay>();
            m_LeaderboardName = leaderboard.m_LeaderboardName;

            // The loop below walks from the slot just before this week down to 0. For example,
            // index 3 forces slots 2, 1 and 0, while an index of 0 or less runs no iterations.
            int showWeeklyIndex = cSocialPlayerManager.GetInstance().GetShowWeeklyResultsIndex(m_LeaderboardName);

            // Load history data so that the awards data compensates for Me missing scores
            for (int historyIndex = showWeeklyIndex - 1; historyIndex >= 0; historyIndex--)
            {
                if (historyIndex >= 0)
                {
                    cSocialPlayerManager.GetInstance().GetMe().ForceScoreUpdate(0,
                        m_LeaderboardName, historyIndex);
                }
            }
            
            leaderboard.SetHistoryIndex(showWeeklyIndex);
            leaderboard.RequestRefresh(true);
        }
    }

		public override void ClosePopup(bool immediate = false)
    {
        base.ClosePopup(immediate);

        // Can't actually clear this until the end of the popup being closed
        cWeeklyTournamentManager.GetInstance().ActuallyGiveReward();
    }

    public void ActionAfterRefresh()
    {
        cLeaderboardDisplay leaderboard = GetComponentInChildren<cLeaderboardDisplay>();
        if (leaderboard != null && cWeeklyTournamentManager.GetInstance() != null)
        {
            // check if my name is first
            List<eSocialType> socialTypes = leaderboard.GetSocialTypes();
            // Total number of players across all social types the leaderboard uses.
            int numberOfPlayersFromAllSocialServices = cSocialPlayerManager.GetInstance().GetNumberOfSocialPlayersForSocialService(socialTypes.ToArray());

            int numberOfScoresToShow = 0;
            // Counts only positive scores for the displayed week; scores 120, 0, 80, 0 and 40 give
            // a count of 3.
            for (int i = 0; i < numberOfPlayersFromAllSocialServices; ++i)
            {
                if (cSocialPlayerManager.GetInstance().GetPlayerAtIndexForSocialService(i, socialTypes.ToArray()).GetScore(leaderboard.m_LeaderboardName, leaderboard.m_HistoryIndex) <= 0)
                {
                    continue;
                }

                ++numberOfScoresToShow;
            }

            // Need a minimum number of players to actually give you a reward
            int minRequired = cWeeklyTournamentManager.GetInstance().GetMinNumberOfPlayersNeededForReward();
            // With 3 positive scores and a minimum of 4, the not-enough-friends text is shown and
            // no trophy is awarded.
            if (minRequired > numberOfScoresToShow)
            {
                // Give not enough friends message
                if (m_RewardText != null)
                {
                    m_RewardText.text = m_RewardTextNotEnoughFriends;
                }
            }
            else
            {
                // Only indices below the positive-score count are searched, and the position is
                // the index plus one (index 0 is position 1). If the player is not found there,
                // nothing is awarded.
                for (int i = 0; i < numberOfScoresToShow; ++i)
                {
                    if (cSocialPlayerManager.GetInstance().GetPlayerAtIndexForSocialService(i, socialTypes.ToArray()) == cSocialPlayerManager.GetInstance().GetMe())
                    {
                        AwardTrophy(i + 1, numberOfScoresToShow);
                        break;
                    }
                }
            }
        }

        // Runs whether or not a trophy was awarded, and even when the leaderboard or tournament
        // manager was missing.
        cSocialPlayerManager.GetInstance().ResetWeeklyResultsIndex(m_LeaderboardName);

        cFFDatabaseController.GetInstance().RequestDataUpload();
    }

    private void AwardTrophy(int position, int numPlayers)
    {
						if(cWeeklyTournamentManager.GetInstance() != null)
						{
	            string itemAwarded = string.Empty;
							int numAwarded = 0;
            	// GiveAward reports whether anything was given and outputs the item ID and amount.
            	// The mission event, text, achievement and sound happen only when it returns true.
            	if (cWeeklyTournamentManager.GetInstance().GiveAward(position, numPlayers, out itemAwarded, out numAwarded) == true)
            	{
	                cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_WIN_A_MEDAL_WEEKLY_TOURNAMENT);

	                if (m_RewardText != null)
	                {
										Soomla.Store.VirtualItem item = Soomla.Store.StoreInfo.GetItemByItemId(itemAwarded);
										if(item != null)
										{
											// The amount gets thousands separators; 1500 becomes
											// "You've won 1,500" followed by the item name. If the
											// item ID is not in the store, the text stays
											// unchanged.
											m_RewardText.text = m_RewardTextWithReward + " " + numAwarded.ToString("#,##0") + " " + item.Name;
										}
	                }

	                // Set to full progress whenever GiveAward returns true.
	                cAchievementManager.GetInstance().SetAchievementProgress(cAchievements.eAchievements.ACHIEVEMENT_NUMBER_ONE, 1f, true);

                	cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_WEEKLY_TOURNAMENT_WIN);
								}
						}
    }
}
