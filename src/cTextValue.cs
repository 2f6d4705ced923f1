/*
 * Keeps a TextMeshPro label showing one live game value, chosen by m_TextType, and refreshes it
 * every frame and on enable. Each case reads from a manager singleton and leaves the text
 * unchanged if that singleton is missing.
 */
using UnityEngine;

using TMPro;

public class cTextValue : MonoBehaviour
{
    public TextMeshProUGUI m_Text;

    public enum eType
    {
        TYPE_DISTANCE = 0,
        TYPE_GEMS,
        TYPE_SCORE,
        TYPE_MULTIPLIER,
        TYPE_MUSIC,
        TYPE_SOUND,
        TYPE_UNDEFINED
    };

    /// <summary>
    /// TYPE_UNDEFINED matches no case, so the text is never written.
    /// </summary>
    public eType m_TextType = eType.TYPE_UNDEFINED;

    // Use this for initialization
    void Start ()
    {
        // Replaces any inspector-assigned reference with the component on this object. A null
        // result turns Update into a no-op.
        m_Text = GetComponent<TextMeshProUGUI>();
    }

    private void OnEnable()
    {
        // Refreshes at once so a re-shown label doesn't show a stale value. On the first enable
        // this runs before Start, so m_Text is set only if it was assigned in the inspector.
        Update();
    }

    // Update is called once per frame
    void Update ()
    {
        if (m_Text == null) return;
        
        switch (m_TextType)
        {
            case eType.TYPE_DISTANCE:
                if (cGameManager.GetInstance() != null)
                {
                    // SetText fills {0} with the number. The cast truncates, so 123.9 shows as
                    // 123.
                    m_Text.SetText("{0}", (int)cGameManager.GetInstance().m_fDistancePerRun);
                }
                break;

            case eType.TYPE_SCORE:
                if (cSaveDataComponent_Stats.GetInstance() != null)
                {
                    m_Text.SetText("{0}", cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
                }
                break;

            case eType.TYPE_GEMS:
                if (cSaveDataComponent_Stats.GetInstance() != null)
                {
                    m_Text.SetText("{0}", cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME));
                }
                break;

            case eType.TYPE_MULTIPLIER:
                if (cSaveDataComponent_Player.GetInstance() != null)
                {
                    // Truncated to int, so a 2.5 multiplier shows as x2.
                    var multiplier = (int)cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(true);

                    m_Text.SetText("x{0}", multiplier);
                }
                break;

            case eType.TYPE_MUSIC:
                if (cGameManager.GetInstance() != null)
                {
                    if(cGameManager.GetInstance().m_bMusicEnabled)
                        m_Text.text = "On";
                    else m_Text.text = "Off";
                }
                break;

            case eType.TYPE_SOUND:
                if (cGameManager.GetInstance() != null)
                {
                    if(cGameManager.GetInstance().m_bSoundEnabled)
                        m_Text.text = "On";
                    else m_Text.text = "Off";
                }
                break;
        }

    }
}
