/*
 * Shows the time left in the current week as text. Each frame it reads the seconds remaining from
 * the database controller, but it rebuilds the string only when that number changes.
 */
using UnityEngine;
using TMPro;
using System;

public class cWeeklyTournamentCountdown : MonoBehaviour {

    public TextMeshProUGUI m_TimerText;
    private int m_SecondsLeft;

    public string m_TimeFormat = "{0:D2}:{1:D2}:{2:D2}:{3:D2}";

    public bool m_ShowDays = true;

    private string m_TimeLeft = string.Empty;

	// Update is called once per frame
	void Update () {
        if (m_TimerText != null)
        {
            int timeLeft = cFFDatabaseController.GetInstance().GetTimeLeftThisWeek();
            if (m_SecondsLeft != timeLeft )
            {
                m_SecondsLeft = timeLeft;
                // Turns the seconds into a TimeSpan; for example, 90061 seconds gives 1 day, 1
                // hour, 1 minute and 1 second.
                var date = DateTime.Now.AddSeconds(m_SecondsLeft) - DateTime.Now;
                if (m_ShowDays)
                {
                    m_TimeLeft = string.Format(m_TimeFormat, date.Days, date.Hours, date.Minutes, date.Seconds);
                }
                else
                {
                    // Without days, the days are folded into the hours, so 90061 seconds gives 25
                    // hours, 1 minute and 1 second.
                    m_TimeLeft = string.Format(m_TimeFormat, date.Hours + (24 * date.Days), date.Minutes, date.Seconds);
                }
                m_TimerText.text = m_TimeLeft;
            }
        }
	}
}
