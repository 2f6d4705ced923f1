/*
 * Shows, during a run, either how many points remain to reach the player's leaderboard highscore
 * or the new highscore itself. ShowInGameHighscore captures the stored highscore once. Update then
 * polls the current-game score every frame and switches the label the first time the score reaches
 * that highscore. The show and hide UnityEvents let the scene animate the panel.
 */
using UnityEngine;
using TMPro;
using UnityEngine.Events;
using ZendeNor;

public class cInGameHighscore : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only. Later instances keep running but are never returned by
    /// GetInstance.
    /// </summary>
    private static cInGameHighscore m_Instance = null;

    public string m_ToHighscoreText = "To Highscore";
    public string m_NewHighscoreText = "New Highscore";

    public TextMeshProUGUI m_DescText;
    public TextMeshProUGUI m_ScoreText;

    private int m_CurrentHighscore;

    private bool m_Showing;
    /// <summary>
    /// Tracks which label is shown, so Update swaps the label text only once, when the score first
    /// reaches the highscore.
    /// </summary>
    private bool m_LessThanHighscore = true;

    public UnityEvent m_ShowAction;
    public UnityEvent m_HideAction;

    public string m_LeaderboardName = "Main";

    public static cInGameHighscore GetInstance()
    {
        return m_Instance;
    }

    void Awake()
    {
        if(m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    /// <summary>
    /// Snapshots the leaderboard highscore and sets the initial label and number. It does nothing
    /// when no game manager exists, which also leaves m_Showing unchanged.
    /// </summary>
    private void SetupDisplay()
    {
        if (cGameManager.GetInstance() != null)
        {
            int current_score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, 
                cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);

            m_CurrentHighscore = cSocialPlayerManager.GetInstance().GetMe().GetHighscore(m_LeaderboardName);

            // A score equal to the highscore takes the new-highscore branch.
            if (current_score < m_CurrentHighscore)
            {
                m_LessThanHighscore = true;

                if (m_DescText != null)
                {
                    m_DescText.text = m_ToHighscoreText;

                    // For example, a highscore of 12,000 and a score of 9,500 show "2,500" under
                    // the to-highscore label.
                    int to_highscore = m_CurrentHighscore - current_score;

                    if (m_ScoreText != null)
                        m_ScoreText.text = to_highscore.ToString("#,##0");
                }
            }
            else
            {
                m_LessThanHighscore = false;

                if (m_DescText != null)
                {
                    m_DescText.text = m_NewHighscoreText;

                    if (m_ScoreText != null)
                        m_ScoreText.text = current_score.ToString("#,##0");
                }
            }

            m_Showing = true;
        }
    }
	
	void Update()
    {
        // Clearing m_Showing here makes the following condition short-circuit before it
        // dereferences the missing game manager.
        if (cGameManager.GetInstance() == null)
            m_Showing = false;

        // Nothing is refreshed while the game manager reports low quality.
        if (m_Showing && !cGameManager.GetInstance().m_bLowQuality)
        {
            int current_score = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED,
                cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);

            // For example, a stored highscore of 800 is passed once the score reaches 800. The
            // label then becomes the new-highscore text, and from then on the number shows the
            // score itself.
            if(m_CurrentHighscore <= current_score && m_LessThanHighscore)
            {
                m_LessThanHighscore = false;

                if (m_DescText != null)
                {
                    m_DescText.text = m_NewHighscoreText;
                }
            }

            //score is still below highscore
            if (m_CurrentHighscore > current_score)
            {
                int to_highscore = m_CurrentHighscore - current_score;

                if (m_ScoreText != null)
                    m_ScoreText.SetText(to_highscore.ToString("#,##0"), 0f);
            }
            else if (m_ScoreText != null)
            {
                m_ScoreText.SetText(current_score.ToString("#,##0"), 0f);
            }
        }
	}

    /// <summary>
    /// The show event fires even when SetupDisplay found no game manager and left m_Showing false.
    /// </summary>
    public void ShowInGameHighscore()
    {
        SetupDisplay();
        m_ShowAction.Invoke();
    }

    /// <summary>
    /// The hide event fires only if the panel was marked as showing, so repeated calls invoke it at
    /// most once.
    /// </summary>
    public void HideInGameHighscore()
    {
        if (m_Showing)
        {
            m_Showing = false;
            m_HideAction.Invoke();
        }
    }
}
