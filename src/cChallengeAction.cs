/*
 * Creates a friends-only leaderboard challenge with a fixed message while the player is connected
 * to the native social service, and otherwise calls LaunchGameCenter_Game; each challenge request
 * also reports the challenge-a-friend mission event.
 */
using UnityEngine;

public class cChallengeAction : MonoBehaviour
{
	[Tooltip("The name of the leaderboard as defined in the social manager. This component will lookup the actual GameCenterleaderboard ID")]
	public string m_LeaderboardName = "Main";
	public string m_MessageToSend = "I just got a new highscore on Agent Dash! Think you can beat me?";

	public void OnChallenge()
	{
		// If either manager is missing, the press does nothing at all.
		if(ZendeNor.cGameCenterManager.GetInstance() != null && ZendeNor.cSocialPlayerManager.GetInstance() != null)
		{
			if(ZendeNor.cSocialPlayerManager.GetInstance().IsConnectedToSocialService(ZendeNor.eSocialType.SOCIAL_NATIVE))
			{
				// The configured name is resolved through the manager, and the challenge is
				// created against the returned entry's m_Name.
				string chkLeaderboardName = ZendeNor.cGameCenterManager.GetInstance().GetLeaderboardWithName(
					m_LeaderboardName, 
					true, 
					ZendeNor.cGameCenterManager.eLeaderboardPlayerScope.COLLECTION_FRIENDS_ONLY).m_Name;
				ZendeNor.cGameCenterManager.GetInstance().CreateLeaderboardChallenge(chkLeaderboardName, m_MessageToSend);

				cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_CHALLENGE_A_FRIEND);				
			}else{
				ZendeNor.cGameCenterManager.GetInstance().LaunchGameCenter_Game();
			}
		}
	}
}
