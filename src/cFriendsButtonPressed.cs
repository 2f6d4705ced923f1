/*
 * Reports the check-out-friends-scores mission event when the friends page opens.
 */
using UnityEngine;

public class cFriendsButtonPressed : MonoBehaviour
{
	public void OnFriendsPageOpened()
	{
		cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_CHECK_OUT_FRIENDS_SCORES);
	}
}
