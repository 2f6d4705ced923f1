/*
 * Pauses or resumes the game through cGameManager, and pauses the start counter while it is
 * showing.
 */
using UnityEngine;

public class cPauseGame : MonoBehaviour 
{
	public void PauseGame(bool pause)
	{
		if(pause == true)
		{
			if(cGameManager.GetInstance().IsRunnerMode() == true || cGameManager.GetInstance().IsIntroRunStarted() == true)
			{
				if(cGameManager.GetInstance().IsGamePaused() == false)
				{
					cGameManager.GetInstance().SetPause(true);
				}
			}

			if(cGameManager.GetInstance().m_StartCounter.IsShowing() == true)
			{
				cGameManager.GetInstance().m_StartCounter.PauseCounter(true);
			}
		}
		else
		{
			if(cGameManager.GetInstance().IsRunnerMode() == true || cGameManager.GetInstance().IsRunnerAlive() == true)
			{
				if(cGameManager.GetInstance().IsGamePaused() == true)
				{
					// Resuming is refused when the pause was set by the player or by the tutorial,
					// so that pause stays in place.
					if(cGameManager.GetInstance().m_bGamePausedByPlayer || cGameManager.GetInstance().m_bGamePausedByTutorial)
					{
						return;
					}

					cGameManager.GetInstance().SetPause(false);
				}
			}
		}
	}
}
