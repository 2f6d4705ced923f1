/*
 * Polls the local player's highscore for one leaderboard every m_RefreshRate seconds and shows it
 * as grouped text.
 */
using UnityEngine;

public class cProjectorHighscore : MonoBehaviour
{
	public TMPro.TextMeshProUGUI m_HighscoreText;
	float m_Timer;
	public float m_RefreshRate = 2;
	public string m_GetFromLeaderboard = "Main"; 
	
	// Use this for initialization
	void Start ()
	{
		if(m_HighscoreText == null)
		{
			m_HighscoreText = GetComponent<TMPro.TextMeshProUGUI>();
		}
	}
	
	void OnEnable()
	{
		//ensure this starts right away
		m_Timer = m_RefreshRate;
	}
	
	// Update is called once per frame
	void Update ()
	{
		m_Timer += Time.deltaTime;
		// The timer resets to zero rather than subtracting, so the period restarts after each
		// poll.
		if(m_Timer > m_RefreshRate)
		{
			m_Timer = 0;
			
			if(ZendeNor.cSocialPlayerManager.GetInstance() != null)
			{
				int newHighscore = ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore(m_GetFromLeaderboard);
				if(m_HighscoreText != null)
				{
					// A highscore of 0 clears the text instead of showing 0.
					if(newHighscore == 0)
					{
						m_HighscoreText.text = string.Empty;
					}else{
						m_HighscoreText.text = newHighscore.ToString("#,##0");
					}
				}
			}
		}
	}
}
