/*
 * Once the object has been enabled for m_TimeTillClose seconds, hides the page's group one time.
 * While the game is paused the hide waits and the timer keeps counting. Re-enabling the object
 * restarts the count.
 */
using UnityEngine;

public class cClosePageTimer : MonoBehaviour 
{
	public cUIPage m_Page;

	public float m_TimeTillClose = 5.0f;

	private float m_Timer = 0.0f;

	private bool m_ActionTaken = false;

	void OnEnable()
	{
		m_Timer = 0.0f;
		m_ActionTaken = false;
	}

	void Update()
	{
		if(!m_ActionTaken)
		{
			m_Timer += Time.deltaTime;

			if(m_Timer >= m_TimeTillClose)
			{
				if(!cGameManager.GetInstance().IsGamePaused())
				{
					if(m_Page != null)
					{
						cUIManager.GetInstance().HideGroup(m_Page.GetPageGroup());
					}

					m_ActionTaken = true;
				}
			}
		}
	}
}
