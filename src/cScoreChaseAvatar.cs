/*
 * Shows, during a game, the avatar of the next leaderboard player whose high score the current
 * game's score has not reached yet, and moves up to the next one as each is passed. Update reads
 * the current score every frame. Once that score reaches m_NextHighScore, it calls GetNextPlayer.
 * GetNextPlayer walks the social player list from its last index towards index 0, picks a new
 * target, sets m_NextHighScore and the no-higher-players flag, and shows the canvas. With
 * SHOW_DIFFERENCE, Update also writes the remaining gap to the avatar each frame. In low quality
 * mode the object turns itself off.
 */
using UnityEngine;
using ZendeNor;

[RequireComponent ( typeof ( Canvas ) )]
[RequireComponent ( typeof ( cAvatarDisplay ) )]
public class cScoreChaseAvatar : MonoBehaviour
{
    /// <summary>
    /// Reset to 0 in OnEnable, so the first Update of a game meets any score at or above it and
    /// searches at once.
    /// </summary>
    private int m_NextHighScore = 0; // The high score that is being chased

    private const string DEFAULT_LEADERBOARD = "Main"; // Default name
    public string m_LeaderboardName = DEFAULT_LEADERBOARD; // Leaderboard name to use - player will be the first represented on the leaderboards

    private cAvatarDisplay m_Avatar; // Avatar display object - will be used to show which player being chased

    public cLeaderboardDisplay.eLeaderboardDisplayType m_LeaderboardType;
    /// <summary>
    /// Passed to the social player manager to choose which players are listed.
    /// GetChosenSocialService reads its first entry, so it needs at least one.
    /// </summary>
    public eSocialType[] m_SocialTypes;

    public GameObject m_DisplayObject; // The displayed info

    [Tooltip( "Do you want to show your own avatar if it's in the highscore table" )]
    public bool m_ShowMe = false;
    [Tooltip( "If you've beaten everyone else, do you want to see your score just counting up at the end?" )]
    public bool m_ShowMyHighscore = false;

    public enum eDisplayType
    {
        SHOW_HIGHSCORE,
        SHOW_DIFFERENCE,
    }
    public eDisplayType m_DisplayType = eDisplayType.SHOW_HIGHSCORE;

    /// <summary>
    /// GetNextPlayer sets this true only when the last entry it looked at was index 0. While it is
    /// true, Update stops searching.
    /// </summary>
    private bool m_bNoHigherPlayers = false;

    private Canvas m_Canvas;

    // Use this for initialization
    void Start()
    {
        m_Avatar = GetComponent<cAvatarDisplay>();

        m_Canvas = GetComponent<Canvas>();
    }

    /// <summary>
    /// Resets the chase for a new game. On the first enable this runs before Start, so m_Avatar is
    /// still null and Hide leaves the canvas untouched.
    /// </summary>
    void OnEnable()
    {
        if( cGameManager.GetInstance() != null && cGameManager.GetInstance().m_bLowQuality == true )
        {
            gameObject.SetActive( false );
        }
        else
        {
            m_bNoHigherPlayers = false;
            m_NextHighScore = 0;

            Hide();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if( cGameManager.GetInstance() != null )
        {
            if( cGameManager.GetInstance().m_bLowQuality == true )
            {
                return;
            }

            int myScore = cSaveDataComponent_Stats.GetInstance().GetIntStat( cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME );

            // With an empty player list nothing is picked and m_NextHighScore stays the same, so
            // this search repeats every frame.
            if( myScore >= m_NextHighScore )
            {
                if( !m_bNoHigherPlayers )
                {
                    GetNextPlayer( myScore );
                }
            }

            if( m_Canvas.enabled )
            {
                switch( m_DisplayType )
                {
                    case eDisplayType.SHOW_DIFFERENCE:
                        if( m_Avatar != null )
                        {
                            // The target was the top entry and has been reached, so nobody is left
                            // to chase.
                            if( m_bNoHigherPlayers && myScore >= m_NextHighScore )
                            {
                                if( m_ShowMyHighscore )
                                {
                                    m_Avatar.UpdateScore( myScore );
                                }
                                else
                                {
                                    Hide();
                                }
                            }
                            else
                            {
                                // Example: chasing 1200 with 950 scored shows 250.
                                int difference = m_NextHighScore - myScore;

                                m_Avatar.UpdateScore( difference );
                            }
                        }
                        break;
                    // In this mode nothing is written to the avatar each frame.
                    case eDisplayType.SHOW_HIGHSCORE:
                    default:
                        break;
                }
            }
        }
    }

    private void GetNextPlayer( int myScore )
    {
        if( cSocialPlayerManager.GetInstance() != null )
        {
            // Get social players in order of alllime highscore
            switch(m_LeaderboardType)
            {
                case cLeaderboardDisplay.eLeaderboardDisplayType.ALL_TIME_HIGHSCORES:
                    // Ties are sorted with ME_FIRST. The weekly case leaves the list in its
                    // current order.
                    cSocialPlayerManager.GetInstance().SortListByAllTimeHighScore( m_LeaderboardName, cSocialPlayerManager.eEqualResult.ME_FIRST );
                    break;
                case cLeaderboardDisplay.eLeaderboardDisplayType.WEEKLY_SCORES:
                    break;
            }
            

            // Go through and find us
            int numPlayers = cSocialPlayerManager.GetInstance().GetNumberOfSocialPlayersForSocialService( m_SocialTypes );
            int nextPlayerIndex = 0; // has to be a player who has an index less than this value
            // The walk treats lower indices as higher ranked. The first player met whose high
            // score is above myScore becomes the target.
            for( int i = numPlayers - 1; i >= 0; --i )
            {
                // if us then stop checking
                cSocialPlayer player = cSocialPlayerManager.GetInstance().GetPlayerAtIndexForSocialService( i, m_SocialTypes );
                if( player != null )
                {
                    int highScore = player.GetHighscore( m_LeaderboardName );
                    bool isMe = false;
                    if( player == cSocialPlayerManager.GetInstance().GetMe() )
                    {
                        isMe = true;
                    }

                    // Reaching index 0 means nobody is ranked above this entry. Update takes it as
                    // nobody above the player only once this entry's score is passed.
                    if( i == 0 )
                    {
                        m_bNoHigherPlayers = true;
                    }
                    else
                    {
                        m_bNoHigherPlayers = false;
                    }

                    bool usedMe = false;
                    // Players already matched or beaten are skipped, and only index 0 needs
                    // special handling because nobody is above it. Example: scores 5000, 3000 and
                    // 1000 at indices 0 to 2, with myScore 1500. Index 2 is skipped and counted,
                    // index 1 becomes the target with m_NextHighScore 3000, and OnFriendPassed
                    // fires.
                    if( highScore <= myScore )
                    {
                        if( i == 0 )
                        {
                            if( m_ShowMyHighscore )
                            {
                                // Everyone has been beaten, so the player's own entry is shown
                                // with the current score. Because m_bNoHigherPlayers is now true,
                                // Update stops searching.
                                player = cSocialPlayerManager.GetInstance().GetMe();
                                highScore = myScore;
                                isMe = true;
                                usedMe = true;
                            }
                            else
                            {
                                Hide();
                                return;
                            }
                        }
                        else
                        {
                            if( isMe == false )
                            {
                                nextPlayerIndex++;
                            }

                            continue;
                        }
                    }

                    // The player's own entry, ranked above the current score, is passed over
                    // unless m_ShowMe is set, and the walk goes on to the next higher entry.
                    if( isMe == true &&
                        m_ShowMe == false &&
                        usedMe == false )
                    {
                        continue;
                    }
                    
                    eSocialType soicalService = GetChosenSocialService( ref player );

                    m_Avatar.ChangeSocialPlayer( player, soicalService, 0, m_LeaderboardType, m_LeaderboardName );

                    m_NextHighScore = highScore;

                    Show();

                    // nextPlayerIndex counts every other player at or below the score, so this
                    // fires on any pick made once at least one such player exists.
                    if( nextPlayerIndex > 0 )
                    {
                        OnFriendPassed();
                    }

                    break;
                }
            }
        }
    }

    public void OnFriendPassed()
    {
        cMissionManager.GetInstance().OnEvent( cMissionTypes.eMissionEventTypes.MISSION_EVENT_BEAT_A_FRIEND );
    }

    private void Show()
    {
        if( m_Avatar != null && cGameManager.GetInstance().m_bLowQuality == false )
        {
            m_Canvas.enabled = true;
        }
    }

    private void Hide()
    {
        if( m_Avatar != null )
        {
            m_Canvas.enabled = false;
        }
    }

    /// <summary>
    /// Returns the first listed service the player is connected to, other than SOCIAL_SELF. If
    /// there is none, it returns the first entry.
    /// </summary>
    private eSocialType GetChosenSocialService( ref cSocialPlayer player )
    {
        eSocialType socialService = m_SocialTypes[0]; // better be facebook leaderboard or something is not done correctly!

        // is the player linked to facebook - if so then try and show facebook image
        foreach(eSocialType type in m_SocialTypes)
        {
            if(player.IsConnectedToSocialService( type ) && type != eSocialType.SOCIAL_SELF)
            {
                socialService = type;
                break;
            }
        }

        return socialService;
    }
}
