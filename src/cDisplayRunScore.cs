/*
 * Shows one run value (score, highscore, distance or gems) as grouped text and can animate it
 * counting up from zero. OnEnable reads the value each time the object is shown and stores it as
 * the target. Update waits m_TimeBeforeCountup seconds, then moves m_Score toward the target over
 * m_TimeToCount. SetText formats whatever m_Score holds at that moment. A count-up sound starts
 * with the animation and stops when the count settles or the object is disabled.
 */
using UnityEngine;

public class cDisplayRunScore : MonoBehaviour
{
	public enum eScoreType
	{
		SCORE,
		HIGH_SCORE,
		DISTANCE,
		GEMS
	}

	public eScoreType m_ScoreType = eScoreType.SCORE;
	public TMPro.TextMeshProUGUI m_Text;
	/// <summary>
	/// Value currently shown; during a count-up it moves from 0 toward m_TargetScore.
	/// </summary>
	int m_Score;
	int m_TargetScore;
	[Tooltip("The leaderboard name is used for getting the highscore. If this element is for anything other than highscore you can leave this blank")]
	public string m_LeaderboardName = "Main"; 

	[Tooltip("If you want the number to animate counting up, specify how long this should take here.")]
	public float m_TimeToCount;
	[Tooltip("If you want the counter to remain at zero for a short while before counting, for how long")]
	public float m_TimeBeforeCountup;
	float m_Timer;
	float m_WaitTimer;
	bool m_bPlaySound;
	// Use this for initialization
	void Start ()
	{
		if(m_Text == null)
		{
			m_Text = GetComponent<TMPro.TextMeshProUGUI>();
		}
		SetText();
	}

	void OnDisable()
	{
		if(m_bPlaySound)
		{
			m_bPlaySound = false;
			if(cGameManager.GetInstance())
			{
				cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.UI_SCORE_COUNT_UP);	
			}
		}
	}
	
	void OnEnable()
	{
		if(cGameManager.GetInstance() == null)
		{
			return;
		}

		// For SCORE and GEMS, a missing stats component leaves m_Score at its previous value.
		switch(m_ScoreType)
		{
			case eScoreType.SCORE:
				if(cSaveDataComponent_Stats.GetInstance() != null)
				{
					m_Score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
				}

				break;
			case eScoreType.HIGH_SCORE:

				m_Score = ZendeNor.cSocialPlayerManager.GetInstance().GetMe().GetHighscore(m_LeaderboardName);

				break;
			case eScoreType.DISTANCE:

				m_Score = (int)cGameManager.GetInstance().m_fDistancePerRun;

				break;
			case eScoreType.GEMS:
				if(cSaveDataComponent_Stats.GetInstance() != null)
				{
					m_Score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
				}
				break;
			default:
				break;
		}

		
		//ensure this always starts right away and it knows what number to count to/from
		m_Timer = 0;
		m_WaitTimer = 0;
		m_TargetScore = m_Score;
		// With no count time the target is shown at once and Update changes nothing.
		if(m_TimeToCount > 0)
		{
			m_Score = 0;
		}
		SetText();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A negative wait skips the delay; otherwise Update returns early until m_WaitTimer passes
		// the wait time.
		if(m_TimeBeforeCountup >= 0)
		{
			if(m_WaitTimer <= m_TimeBeforeCountup)
			{
				m_WaitTimer += Time.deltaTime;
				return;
			}
		}

		if(m_TimeToCount > 0)
		{
			if(m_Timer < m_TimeToCount)
			{
				m_Timer += Time.deltaTime;
				// Lerp starts from the already moved m_Score each frame, so the count eases out.
				// For example, with target 1000 and a 2s count, at 0.5s the value is 250, and at
				// 1.0s it is 250+750*0.5=625.
				m_Score = (int)Mathf.Lerp((float)m_Score, (float)m_TargetScore, m_Timer / m_TimeToCount);
				SetText();

				if(!m_bPlaySound)
				{
					m_bPlaySound = true;
					cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_SCORE_COUNT_UP);
				}
				
			}
			
			//force this to finish on frame.
			if(Mathf.Abs(m_TargetScore - m_Score) <= 1)
			{
				m_Score = m_TargetScore;
				// Pushing the timer past the count time stops any further lerping on later frames.
				m_Timer = m_TimeToCount + 1;
				SetText();

				if(m_bPlaySound)
				{
					m_bPlaySound = false;
					cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.UI_SCORE_COUNT_UP);
				}
			}
		}
	}
	
	void SetText()
	{
		if(m_Text != null)
		{
			if(m_ScoreType == eScoreType.DISTANCE)
			{
				// #,##0 groups thousands with no decimals, so 12345 shows as 12,345 (separator
				// from the current culture).
				m_Text.text = m_Score.ToString("#,##0") + "m";
			}else{
				m_Text.text = m_Score.ToString("#,##0");
			}
		}
	}
}
