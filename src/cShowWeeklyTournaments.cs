/*
 * Every frame, opens the named popup whenever the social player manager reports that weekly
 * results for the leaderboard should be shown, unless that popup is already queued or open.
 */
using UnityEngine;
using ZendeNor;

public class cShowWeeklyTournaments : MonoBehaviour {

    public string m_PopupToShow = string.Empty;
    public string m_LeaderboardName = "Main";

    void Update()
    {
        if (cSocialPlayerManager.GetInstance() != null)
        {
            if (cSocialPlayerManager.GetInstance().ShouldShowWeeklyResults(m_LeaderboardName))
            {
                // Without this check the popup would be opened again on every frame for as long as
                // ShouldShowWeeklyResults keeps returning true.
                if (cPopupManager.GetInstance().IsPopupInQueue(m_PopupToShow) || cPopupManager.GetInstance().IsPopupActive(m_PopupToShow))
                {
                    return;
                }

                cPopupManager.GetInstance().OpenPopup(m_PopupToShow);
            }
        }
    }
}
