/*
 * Drives the runner's Animator from gameplay input and game events, and keeps score stats, camera
 * shots and sounds in step with each move. AssignAnimationControler must run first: it stores the
 * Animator and hashes every parameter name that the other methods use. TryJump, TrySlide and
 * TryMoveLeft/Right turn input into animator parameters. TriggerAnimation maps death, airdrop and
 * base-transition events to triggers and reports deaths to the game manager. Update runs each
 * frame: it counts down the slide, watches the "_resurrection", "_run" and "Unload Runner" states,
 * and blends the turn float toward its target. The jumping and sliding flags are cached and only
 * change when SetJumping and SetSliding are called.
 */
using UnityEngine;

public class cAnimationController : MonoBehaviour 
{
    /// <summary>
    /// Layer index used for the state queries in SetJumping and SetSliding; value 0 is the
    /// Animator's base layer.
    /// </summary>
    public enum eAnimationLayer
    {
        BASE_LAYER = 0,
    }

    /// <summary>
    /// Events accepted by TriggerAnimation; each value selects one case of its switch.
    /// </summary>
    public enum eType
    {
        DEATH_HIT = 0,

        DEATH_STUMBLE,

        TYPE_DEATH_HIT_IGNORE_SLIDE,

        TYPE_DEATH_FALL,

        TYPE_DEATH_WATER,

        TYPE_DEATH_LASER,

        TYPE_PARACHUTE,

        TYPE_DEATH_HIT_CRATE,

        TYPE_TRANSITION_TO_BASE
    };

    /// <summary>
    /// Cooldown in seconds written to m_fTouchWallTimer after a wall-touch animation, so repeated
    /// blocked swipes do not retrigger it every frame.
    /// </summary>
    private const float INVINCIBLE_TOUCH_TIMER = 0.6f;

    /// <summary>
    /// A wall touch is accepted only while this is below zero, so the starting value of -1 allows
    /// the first one. Update lowers it only while it is positive.
    /// </summary>
    private float m_fTouchWallTimer = -1.0f;

    /// <summary>
    /// Character Animator that every parameter hash below is applied to. Most methods return early
    /// while it is null.
    /// </summary>
    public Animator m_CharacterAnimator;

    public cCharacterController m_CharacterController;

    /// <summary>
    /// Parameter ids from Animator.StringToHash. They are filled in AssignAnimationControler and
    /// stay 0 until then, so a call made before that targets no real parameter.
    /// </summary>
    private int m_ID_bSlide;

    private int m_ID_TriggerJump;

    private int m_ID_TriggerTouchWallRight;

    private int m_ID_TriggerTouchWallLeft;

    private int m_ID_TriggerDeathStumble;

    private int m_ID_TriggerDeathSlide;

    private int m_ID_TriggerDeathFall;

    public int m_ID_TriggerDeathHit;

    public int m_ID_bIntroRun;

    public int m_ID_fLaneSwitch;

    public int m_TurnLeft;

    public int m_TurnRight;

    public int m_ID_TriggerChangeRunner;

    public int m_ID_TriggerGameStarted;

    public int m_ID_TriggerGameStartedInstant;

    public int m_ID_bBoostJetpack;

    public int m_ID_TriggerBoostPickup;

    public int m_ID_TriggerAirdrop;

    public int m_ID_fTurnDirection;

    public int m_ID_bShooting;

    public int m_ID_bInstantChangeRunner;

    public int m_ID_fDeathVariationHit;

    public int m_ID_fDeathVariationStumble;

    public int m_ID_TriggerDeathWater;

    public int m_ID_fJumpVariation;

    public int m_ID_fBaseTransitionVariation;

    public int m_ID_TriggerTransitionToBase;

    /// <summary>
    /// Seconds of slide left. TrySlide sets or extends it, and Update counts it down and ends the
    /// slide at zero.
    /// </summary>
    public float m_fSlideTimer;

    /// <summary>
    /// Seconds slid since the slide started, including any extensions. It is reported as a
    /// truncated int when the slide ends or a jump cancels it, then reset to 0.
    /// </summary>
    public float m_fSlideTimerStat;

    /// <summary>
    /// Cached lazily by GetCameraManager. The other methods read m_GameManager.m_CameraManager
    /// directly.
    /// </summary>
    private cCameraManager m_CameraManager;

    /// <summary>
    /// Optional parachute Animator. AssignAnimationControler and DisableParachute hide it, and the
    /// TYPE_PARACHUTE event shows it.
    /// </summary>
    public Animator m_ParachuteAnimator;
    private int m_ID_TriggerParachuteAnimation;

    /// <summary>
    /// Set by SetLeftTurn and SetRightTurn. Update uses them to push m_fTurnDirection toward -1 or
    /// +1.
    /// </summary>
    private bool m_bTurnLeft;
    private bool m_bTurnRight;

    private float m_fTurnDirection; // -1 to 1 range on animator to blend turning animations

    /// <summary>
    /// Cached flags, refreshed only by SetJumping and SetSliding, which nothing in this class
    /// calls. They decide wall-touch feedback, the jump-ignore check and slide-based death choices.
    /// </summary>
    private bool m_bJumping = false;
    private bool m_bSliding = false;

    /// <summary>
    /// Taken from the singleton in Awake. Update dereferences it every frame, so it must exist
    /// before the first Update.
    /// </summary>
    public cGameManager m_GameManager;
    /// <summary>
    /// Set once the "_resurrection" state has been seen in continue mode. Update uses it to detect
    /// when that state has been left. Cleared in ResetAnimationTriggers.
    /// </summary>
    bool m_bRessurectionPlayed;


    /// <summary>
    /// Fetches the game manager before any Update or input call can use it.
    /// </summary>
    void Awake()
    {
        m_GameManager = cGameManager.GetInstance();
    }

	/// <summary>
	/// Stores the controller. TryJump, TrySlide, the turn blending in Update and the lane checks
	/// dereference it without a null check, so it must be assigned before play starts.
	/// </summary>
	public void AssignCharacterController (cCharacterController controller) 
    {
        m_CharacterController = controller;
	}

    /// <summary>
    /// Must be called before the input and event methods. Besides storing the Animator, it caches
    /// every parameter hash and hides the parachute until an airdrop shows it.
    /// </summary>
    public void AssignAnimationControler(Animator animator)
    {
        m_CharacterAnimator = animator;
        m_ID_bSlide = Animator.StringToHash("bSlide");

        m_ID_TriggerJump = Animator.StringToHash("TriggerJump");

        m_ID_TriggerTouchWallLeft = Animator.StringToHash("TouchWallLeft");

        m_ID_TriggerTouchWallRight = Animator.StringToHash("TouchWallRight");

        m_ID_TriggerDeathHit = Animator.StringToHash("DeathHit");

        m_ID_TriggerDeathStumble = Animator.StringToHash("DeathStumble");

        m_ID_TriggerDeathSlide = Animator.StringToHash("DeathSlide");

        m_ID_TriggerDeathFall = Animator.StringToHash("DeathFall");

        m_ID_bIntroRun = Animator.StringToHash("bIntroRun");

        m_TurnLeft = Animator.StringToHash("bTurnLeft");

        m_TurnRight = Animator.StringToHash("bTurnRight");

        m_ID_TriggerChangeRunner = Animator.StringToHash("TriggerChangeRunner");

        m_ID_TriggerGameStarted = Animator.StringToHash("TriggerGameStarted");

        m_ID_TriggerGameStartedInstant = Animator.StringToHash("TriggerGameStartedInstant");

        m_ID_TriggerBoostPickup = Animator.StringToHash("TriggerBoostPickup");

        m_ID_bBoostJetpack = Animator.StringToHash("bBoostJetpack");

        m_ID_TriggerAirdrop = Animator.StringToHash("TriggerAirdrop");

        m_ID_TriggerParachuteAnimation = Animator.StringToHash("TriggerParachuteAnimation");

        m_ID_fTurnDirection = Animator.StringToHash("fTurnDirection");

        m_ID_bShooting = Animator.StringToHash("bShooting");

        m_ID_bInstantChangeRunner = Animator.StringToHash("bInstantChangeRunner");

        m_ID_fLaneSwitch = Animator.StringToHash("fLaneSwitch");

        m_ID_fDeathVariationHit = Animator.StringToHash("fDeathHitVariation");

        m_ID_fDeathVariationStumble = Animator.StringToHash("fDeathStumbleVariation");

        m_ID_TriggerDeathWater = Animator.StringToHash("TriggerDeathWater");

        m_ID_fJumpVariation = Animator.StringToHash("fJumpVariation");

        m_ID_fBaseTransitionVariation = Animator.StringToHash("fBaseTransitionVariation");

        m_ID_TriggerTransitionToBase = Animator.StringToHash("TriggerTransitionToBase");

        if ( m_ParachuteAnimator != null )
        {
            m_ParachuteAnimator.gameObject.SetActive( false );
        }
    }	

    /// <summary>
    /// Order matters here. Continue mode skips everything below it. The slide, intro-run and unload
    /// checks are exclusive of each other. Turn blending and the wall-touch cooldown run on every
    /// unpaused frame outside continue mode.
    /// </summary>
    void Update()
    {
        // While paused, or with no Animator, nothing advances: the slide timer, turn blend and
        // wall cooldown all freeze.
        if (!m_CharacterAnimator || m_GameManager.IsGamePaused())
        {
            return;
        }

        // Two-frame handshake. First the base layer must be seen in "_resurrection". On a later
        // frame where it has left that state and the continue stage is PLAY_RESURRECT_ANIMATION,
        // the game is resumed. Returning here keeps slide, turn and wall logic idle during the
        // resurrection.
        if (m_GameManager.m_bContinueMode)
        {
            bool bPlayingResurrectAnimation = m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("_resurrection");
            if (m_bRessurectionPlayed == false && bPlayingResurrectAnimation == true)
            {
                m_bRessurectionPlayed = true;
            }
            else if (m_bRessurectionPlayed == true && bPlayingResurrectAnimation == false && m_GameManager.m_ContinueStage == cGameManager.eContinueStage.PLAY_RESURRECT_ANIMATION)
            {
                m_GameManager.ContinueGame(cGameManager.eContinueStage.CONTINUE_GAME);
            }

            return;
        }

        // Counts the slide down and tallies its length for stats. For example, a 1.8 s slide
        // (including extensions) ends with 1 recorded, because the stat is cast to int.
        if (m_CharacterAnimator.GetBool(m_ID_bSlide) == true)
        {
            m_fSlideTimer -= Time.deltaTime;           
            m_fSlideTimerStat += Time.deltaTime;

            // The natural end of a slide, mirrored by the cancel path in TryJump. Stats are
            // reported, timers zeroed and the bool cleared, and both slide sounds are stopped
            // because either one may be playing depending on the environment.
            if (m_fSlideTimer <= 0.0f)
            {
                cSaveDataComponent_Stats.GetInstance().HighScoreStat(cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fSlideTimerStat);
                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fSlideTimerStat);
                m_fSlideTimerStat = 0.0f;
                m_fSlideTimer = 0.0f;
                m_CharacterAnimator.SetBool(m_ID_bSlide, false);

                if (m_CharacterController.IsDroneActivated())
                {
                    m_CharacterController.m_Drone.Slide( false );
                }

                m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.BASE_SLIDE, true);
                m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.JUNGLE_SLIDE, true);
            }
        }
        else if (m_CharacterAnimator.GetBool(m_ID_bIntroRun) == true)
        {
            // Waits until the intro has actually reached "_run" before clearing the flag. This
            // makes StartRun fire once, on the first frame in that state.
            if (m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("_run") == true)
            {
                m_CharacterAnimator.SetBool(m_ID_bIntroRun, false);
                m_GameManager.StartRun();
            }
        }
        else if (m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Unload Runner")
                && m_CharacterController != null)
        {
            m_CharacterController.SwapCharacter();
        }

        // While the sections manager asks for turn blending, the turn value moves toward -1 (left
        // wins if both flags are set) or +1 at m_TurnAnimationBlendSpeed per second, and is
        // clamped. With a speed of 4 and 60 fps it goes from 0 to -1 in about 15 frames. With
        // neither flag set, the value is held but still written each frame.
        if ( m_GameManager.GetSectionsManager().m_bTurnAnimaitonBlend )
        {
            if ( m_bTurnLeft ) 
            {
                m_fTurnDirection = Mathf.Max( -1, m_fTurnDirection - Time.deltaTime * cTweakables.m_TurnAnimationBlendSpeed );
            }
            else if ( m_bTurnRight )
            {
                m_fTurnDirection = Mathf.Min( 1, m_fTurnDirection + Time.deltaTime * cTweakables.m_TurnAnimationBlendSpeed );
            }

            // Update animator
            m_CharacterAnimator.SetFloat(m_ID_fTurnDirection, m_fTurnDirection);
            if ( m_CharacterController.IsDroneActivated() )
            { 
                m_CharacterController.m_Drone.m_Animations.SetTurnFloat( m_fTurnDirection );
            }
        }
        else
        {
            // lerp back to 0 to avoid snapping
            if ( m_fTurnDirection != 0 )
            {
                if( m_fTurnDirection < 0 )
                {
                    // Moves toward 0 from below and clamps at 0, so the value cannot overshoot
                    // past 0 into a positive turn.
                    m_fTurnDirection = Mathf.Min( 0, m_fTurnDirection + Time.deltaTime * cTweakables.m_TurnAnimationBlendSpeed );
                }
                else if( m_fTurnDirection > 0 )
                {
                    // Same decay from above, clamped so it stops exactly at 0. After that the
                    // outer check skips the animator writes.
                    m_fTurnDirection = Mathf.Max( 0, m_fTurnDirection - Time.deltaTime * cTweakables.m_TurnAnimationBlendSpeed );
                }

                // Update animator
                m_CharacterAnimator.SetFloat(m_ID_fTurnDirection, m_fTurnDirection);
                if ( m_CharacterController.IsDroneActivated() )
                { 
                    m_CharacterController.m_Drone.m_Animations.SetTurnFloat( m_fTurnDirection );
                }
            }
        }

        // Lowers the wall-touch cooldown. Once it drops below zero, TryMoveLeft/Right can play the
        // touch again.
        if ( m_fTouchWallTimer > 0 )
        {
            m_fTouchWallTimer -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Writes straight to the Animator with no null check, so the Animator must already be
    /// assigned.
    /// </summary>
    public void SetLaneSwitchTime( float fTimer )
    {
        m_CharacterAnimator.SetFloat(m_ID_fLaneSwitch, fTimer);
    }

    /// <summary>
    /// Ignored while shooting and while the cached jump flag is set. A jump during a slide cancels
    /// the slide and books its time, the same way Update does when a slide ends on its own.
    /// </summary>
    public void TryJump()
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        if (m_GameManager.m_pShootingManager.IsShootingActive() == true)
        {
            return;
        }

        if ( m_bJumping ) // Ignore jump if already jumping
        {
            return;
        }


        // The slide is cancelled the same way Update ends it naturally, so the slide time is still
        // counted in the stats before the jump starts.
        if (m_CharacterAnimator.GetBool(m_ID_bSlide) == true)
        {
            m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.BASE_SLIDE, true);
            m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.JUNGLE_SLIDE, true);
            m_CharacterAnimator.SetBool(m_ID_bSlide, false);
            m_fSlideTimer = 0.0f;
            cSaveDataComponent_Stats.GetInstance().HighScoreStat(cStatsEnum.eIntStats.INTSTAT_HIGH_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fSlideTimerStat);
            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fSlideTimerStat);
            m_fSlideTimerStat = 0.0f;
        }

        {
            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            // Lane-specific jump stats. A lane outside the three cases only adds to the total jump
            // count.
            switch (m_CharacterController.m_CurrentLane)
            {
                case (cCharacterController.eLane.LANE_LEFT):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }

                case (cCharacterController.eLane.LANE_MIDDLE):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }

                case (cCharacterController.eLane.LANE_RIGHT):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_JUMP_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }
            }

            m_GameManager.JumpedStats();

            // The int overload of Random.Range excludes its upper bound, so this picks 0 or 1.
            // Doubled, it gives a blend value of 0.0 or 2.0.
            m_CharacterAnimator.SetFloat( m_ID_fJumpVariation, Random.Range( 0, 2 ) * 2.0f );
            m_CharacterAnimator.SetTrigger(m_ID_TriggerJump);

            if (m_CharacterController.IsDroneActivated())
            {
                m_CharacterController.m_Drone.Jump();
            }

            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_JUMP);
            // Surface sound by environment: dirt in the jungle, metal at the base, nothing extra
            // in town or snow. The character's own jump sound always plays after it.
            switch (m_GameManager.GetSectionsManager().m_MainSection.m_EnvironmentType)
            {
                case cSectionsManager.eEnvironment.JUNGLE :
                    {
                        m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.DIRT_JUMP);
                        break;
                    }

                case cSectionsManager.eEnvironment.TOWN:
                    {
                        break;
                    }

                case cSectionsManager.eEnvironment.SNOW:
                    {
                        break;
                    }

                case cSectionsManager.eEnvironment.BASE:
                    {
                        m_GameManager.m_AudioManager.TryPlaySound( cAudioManager.eSound.METAL_JUMP );
                        break;
                    }
            }
            m_GameManager.m_AudioManager.PlayCharacterJumpSound();
            if (m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
            {
                m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.WHEELCHAIR_JUMP);
            }
        }
    }

    /// <summary>
    /// Ignored while shooting. It does not check the jump flag. If a slide is already running, it
    /// is extended instead of restarted, so no stats, camera or sounds repeat.
    /// </summary>
    public void TrySlide()
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        if (m_GameManager.m_pShootingManager.IsShootingActive() == true)
        {
            return;
        }


        if (m_CharacterAnimator.GetBool(m_ID_bSlide) == true)
        {
            // Adds half the slide time but never more than a full slide. With a slide time of 1.0,
            // 0.3 s left becomes 0.8, and 0.7 s left becomes 1.0 rather than 1.2.
            m_fSlideTimer = Mathf.Min(cTweakables.m_fSlideTime, m_fSlideTimer + (cTweakables.m_fSlideTime * 0.5f));
        }
        else
        {
            if( m_CharacterController.IsDroneActivated() )
            {
                m_CharacterController.m_Drone.Slide( true );
            }

            // Starts a new slide. Update counts it down from the full slide time set below and
            // clears this bool when it runs out.
            m_CharacterAnimator.SetBool(m_ID_bSlide, true);



            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            switch (m_CharacterController.m_CurrentLane)
            {
                case (cCharacterController.eLane.LANE_LEFT):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_LEFT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }

                case (cCharacterController.eLane.LANE_MIDDLE):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_MIDDLE_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }

                case (cCharacterController.eLane.LANE_RIGHT):
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_SLIDE_RIGHT_LANE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        break;
                    }
            }

            m_fSlideTimer = cTweakables.m_fSlideTime;

            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_SLIDE_START);
            m_GameManager.SlidStats();
            // The base environment has its own slide sound, and every other environment uses the
            // jungle one. Update and TryJump stop both.
            if (m_GameManager.m_SectionsManager.m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE )
            {
                m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.BASE_SLIDE);
            }
            else
            {
                m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.JUNGLE_SLIDE);
            }
            if (m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
            {
                m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.WHEELCHAIR_SLIDE);
            }
        }
    }

    /// <summary>
    /// Returns true only when the character controller actually changed lane. During a turn
    /// section, the left input is accepted only on a left turn, or on a two-way turn from the
    /// middle lane.
    /// </summary>
    public bool TryMoveLeft()
    {
        if (!m_CharacterAnimator)
        {
            return false;
        }

        if (m_GameManager.GetSectionsManager().IsTurning())
        {
            bool bAllowTurnLeft = false;

            if (m_GameManager.GetSectionsManager().m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH 
                && m_CharacterController.m_CurrentLane == cCharacterController.eLane.LANE_MIDDLE )
            {
                bAllowTurnLeft = true;
            }
            else if ( m_GameManager.GetSectionsManager().m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_LEFT )
            {
                bAllowTurnLeft = true;
            }

            if (bAllowTurnLeft == false)
            {
                return false;
            }
        }

        // If m_CharacterController is null this whole condition is false, so the method goes on to
        // play the swipe sound and return true.
        if (m_CharacterController != null && !m_CharacterController.TryMoveLeft(true))
        {
            // The shooting check comes only after a failed move, so shooting does not block lane
            // changes, only the wall-touch feedback.
            if (m_GameManager.m_pShootingManager.IsShootingActive() == true)
            {
                return false;
            }

            // The wall-touch feedback needs the cooldown to have run out and the runner to be
            // neither jumping nor sliding. Either way the blocked move returns false.
            if (m_fTouchWallTimer < 0 && m_bJumping == false && m_bSliding == false )
            {
                if ( m_CharacterController.m_Drone && m_CharacterController.IsDroneActivated() )
                {
                    m_CharacterController.m_Drone.MakeMove( cDrone.eMoveType.TOUCH_WALL_LEFT );
                }

                m_CharacterAnimator.SetTrigger( m_ID_TriggerTouchWallLeft );

                m_fTouchWallTimer = INVINCIBLE_TOUCH_TIMER;
            }

            return false;
        }

        m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_MENU_SWIPE);
        return true;
    }

    /// <summary>
    /// Mirror of TryMoveLeft. A right input during a turn needs a right-turn section, or a two-way
    /// turn from the middle lane.
    /// </summary>
    public bool TryMoveRight()
    {
        if (!m_CharacterAnimator)
        {
            return false;
        }

        if (m_GameManager.GetSectionsManager().IsTurning())
        {
            bool bAllowTurnRight = false;

            if (m_GameManager.GetSectionsManager().m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH 
                && m_CharacterController.m_CurrentLane == cCharacterController.eLane.LANE_MIDDLE )
            {
                bAllowTurnRight = true;
            }
            else if ( m_GameManager.GetSectionsManager().m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_RIGHT )
            {
                bAllowTurnRight = true;
            }

            if (bAllowTurnRight == false)
            {
                return false;
            }
        }


        if (m_CharacterController != null && !m_CharacterController.TryMoveRight(true))
        {
            if (m_GameManager.m_pShootingManager.IsShootingActive() == true)
            {
                return false;
            }

            // Same cooldown and state rules as the left wall touch, using the right-side trigger
            // and drone move.
            if (m_fTouchWallTimer < 0 && m_bJumping == false && m_bSliding == false )
            {
                if ( m_CharacterController.m_Drone && m_CharacterController.IsDroneActivated() )
                {
                    m_CharacterController.m_Drone.MakeMove( cDrone.eMoveType.TOUCH_WALL_RIGHT );
                }

                m_CharacterAnimator.SetTrigger( m_ID_TriggerTouchWallRight );

                m_fTouchWallTimer = INVINCIBLE_TOUCH_TIMER;
            }

            return false; // Can't move to another lane it it's blocked
        }

        m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_MENU_SWIPE);
        return true;
    }

    /// <summary>
    /// bIgnoreSlide comes from the cached slide flag. It makes normal hits and stumbles use the
    /// slide death. For the ignore-slide and crate types, it lets the runner pass without dying.
    /// </summary>
    public void TriggerAnimation( eType type)
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        bool bIgnoreSlide = IsSliding();

        switch (type)
        {
            // Sets the airdrop trigger on the character. The parachute object, hidden since
            // AssignAnimationControler, is activated first and then given its trigger.
            case (eType.TYPE_PARACHUTE):
                {
                    m_CharacterAnimator.SetTrigger(m_ID_TriggerAirdrop);

                    if ( m_ParachuteAnimator != null )
                    {
                        m_ParachuteAnimator.gameObject.SetActive( true );

                        m_ParachuteAnimator.SetTrigger( m_ID_TriggerParachuteAnimation );
                    }

                    break;
                }

            case (eType.DEATH_HIT):
                {
                    if (bIgnoreSlide == true )
                    {
                        m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathSlide);
                        m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_SLIDE);
                        m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_SLIDE);
                    }
                    else
                    {
                        // As in TryJump, this picks a variation value of 0.0 or 2.0.
                        m_CharacterAnimator.SetFloat( m_ID_fDeathVariationHit, Random.Range( 0, 2 ) * 2.0f );
                        m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathHit);
                        m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_HIT);
                        m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_HIT);
                    }
                    m_GameManager.m_AudioManager.PlayCharacterImpactSound();
                    break;
                }

            // A laser death sets no character trigger; it only switches the camera and marks the
            // runner dead with the laser timing.
            case (eType.TYPE_DEATH_LASER):
                {
                    m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_HIT);
                    m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_LASER);
                    break;
                }

            case (eType.DEATH_STUMBLE):
                {
                    if (bIgnoreSlide == true )
                    {
                        m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathSlide);
                        m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_SLIDE);
                        m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_SLIDE);
                    }
                    else
                    {
                        m_CharacterAnimator.SetFloat( m_ID_fDeathVariationStumble, Random.Range( 0, 2 ) * 2.0f );
                        m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathStumble);
                        m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_STUMBLE);
                        m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_STUMBLE);
                    }
                    m_GameManager.m_AudioManager.PlayCharacterImpactSound();
                    break;
                }

            case (eType.TYPE_DEATH_FALL):
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_FALL, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathFall);
                    m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_FALL);
                    m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_FALL);
                    m_GameManager.m_AudioManager.PlayCharacterFallSound();
                    break;
                }

            // Water death reuses the fall camera and fall sound but has its own trigger and death
            // timing.
            case (eType.TYPE_DEATH_WATER):
                {
                    m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathWater);
                    m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_FALL);
                    m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_WATER);
                    m_GameManager.m_AudioManager.PlayCharacterFallSound();
                    break;
                }

            case ( eType.TYPE_DEATH_HIT_IGNORE_SLIDE ):
            case ( eType.TYPE_DEATH_HIT_CRATE ):
                {
                    // A crate with the smash perk causes nothing at all. The ignore-slide type
                    // never takes this exit because the type check fails.
                    if ( cCharacterPerkManager.GetInstance().ShouldCrateSmash() 
                        && type == eType.TYPE_DEATH_HIT_CRATE )
                    {
                        break;
                    }

                    // Not sliding means a death: a stumble if the cached jump flag is set, a hit
                    // otherwise. When sliding, the runner survives, and with an active drone there
                    // is a 1-in-3 chance (0 out of 0, 1, 2) of a drone slide variation.
                    if ( bIgnoreSlide == false )
                    {
                        if ( IsJumping() )	// If jumping and get hit, play stumble animation
                        {
                            m_CharacterAnimator.SetFloat( m_ID_fDeathVariationStumble, Random.Range( 0, 2 ) * 2.0f );
                            m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathStumble);
                            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_STUMBLE);
                            m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_STUMBLE);
                        }
                        else
                        {
                            m_CharacterAnimator.SetFloat( m_ID_fDeathVariationHit, Random.Range( 0, 2 ) * 2.0f );
                            m_CharacterAnimator.SetTrigger(m_ID_TriggerDeathHit);
                            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_DEATH_HIT);
                            m_GameManager.SetRunnerDead(true, cRunner.eAnimationTime.DEATH_HIT);
                        }

                        m_GameManager.m_AudioManager.PlayCharacterImpactSound();
                    }
                    else if ( Random.Range( 0, 3 ) == 0 
                        && m_GameManager.GetCharacterController().IsDroneActivated() )
                    {
                        m_GameManager.GetCharacterController().GetDrone().TriggerSlideVariation();
                    }

                    break;
                }
            case ( eType.TYPE_TRANSITION_TO_BASE ):
                {
                    // The int overload of Random.Range gives 0 up to count minus one. For
                    // AgentDash skins that is 0, 1 or 2; for runners with a count of 1 it is
                    // always 0.
                    m_CharacterAnimator.SetFloat( m_ID_fBaseTransitionVariation, Random.Range( 0, GetBaseTransitionAnimationVariations()) );
                    m_CharacterAnimator.SetTrigger( m_ID_TriggerTransitionToBase );
                    break;
                }
        }
    }

    /// <summary>
    /// Picks the instant or normal game-start trigger. It is safe to call before the Animator is
    /// assigned.
    /// </summary>
    public void TriggerGameStarted( bool instant = false )
    {
        if (m_CharacterAnimator == null)
        {
            return;
        }

        if( instant )
        {
            m_CharacterAnimator.SetTrigger(m_ID_TriggerGameStartedInstant);
        }
        else
        {
            m_CharacterAnimator.SetTrigger(m_ID_TriggerGameStarted);
        }
    }

    /// <summary>
    /// No null check: needs the Animator assigned. The instant path sets a trigger on the hash of
    /// "bInstantChangeRunner".
    /// </summary>
    public void TriggerCharacterChange( bool instant )
    {
        if( instant )
        {
            m_CharacterAnimator.SetTrigger(m_ID_bInstantChangeRunner);
        }
        else
        {
            m_CharacterAnimator.SetTrigger(m_ID_TriggerChangeRunner);
        }
    }

    /// <summary>
    /// No null check. Turning the jetpack on starts the loop sound and the on camera. Turning it
    /// off stops the loop, plays the end sound and switches to the off camera.
    /// </summary>
    public void SwitchJetpack( bool enable )
    {
        m_CharacterAnimator.SetBool( m_ID_bBoostJetpack, enable );

        if( enable )
        {
            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_JETPACK_ON);
            m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.JETPACK_LOOP);
        }
        else
        {
            m_GameManager.m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_JETPACK_OFF);
            m_GameManager.m_AudioManager.StopSound(cAudioManager.eSound.JETPACK_LOOP, true);
            m_GameManager.m_AudioManager.TryPlaySound(cAudioManager.eSound.JETPACK_END);
        }
    }

    /// <summary>
    /// Also checks the next state, so a jump counts from the moment the transition into "_jump"
    /// begins, not only once it is fully playing.
    /// </summary>
    public void SetJumping()
    {
        m_bJumping = (m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("_jump") 
            || m_CharacterAnimator.GetNextAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("_jump") );
    }

    public bool IsJumping()
    {
        if (!m_CharacterAnimator)
        {
            return false;
        }

        return m_bJumping;
    }

    /// <summary>
    /// Stays true while any slide state plays, so the flag holds through "_slide_end" even after
    /// m_fSlideTimer has reached 0.
    /// </summary>
    public void SetSliding()
    {
        m_bSliding = m_fSlideTimer > 0.0f ||
                    m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("_slide_start") ||
                    m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("_slide_end") ||
                    m_CharacterAnimator.GetCurrentAnimatorStateInfo((int)eAnimationLayer.BASE_LAYER).IsName("_slide_loop");
    }

    /// <summary>
    /// Returns the value from the last SetSliding call; the Animator is not queried here.
    /// </summary>
    public bool IsSliding()
    {
        if (!m_CharacterAnimator)
        {
            return false;
        }

        return m_bSliding;
    }

    /// <summary>
    /// True only while the base layer's current state is "_idle".
    /// </summary>
    public bool IsRunnerIdleOnStart()
    {
        if (!m_CharacterAnimator)
        {
            return false;
        }

        return m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("_idle");
    }

    /// <summary>
    /// Update clears this bool and calls StartRun once the base layer reaches "_run".
    /// </summary>
    public void StartIntroRun()
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        m_CharacterAnimator.SetBool(m_ID_bIntroRun, true);
    }

    /// <summary>
    /// The camera only changes when the flag actually changes (in on true, out on false), so
    /// repeated calls with the same value leave the camera alone.
    /// </summary>
    public void SetLeftTurn( bool bTurn )
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        if (m_bTurnLeft != bTurn)
        {
            if (bTurn == true)
            {
                GetCameraManager().SetCamera(cCameraManager.eCamera.CAMERA_TURN_LEFT_IN);
            }
            else
            {
                GetCameraManager().SetCamera(cCameraManager.eCamera.CAMERA_TURN_LEFT_OUT );
            }
        }
        m_bTurnLeft = bTurn;
    }

    /// <summary>
    /// Right-hand mirror of SetLeftTurn, with the same edge-only camera changes.
    /// </summary>
    public void SetRightTurn( bool bTurn )
    {
        if (!m_CharacterAnimator)
        {
            return;
        }

        if (m_bTurnRight != bTurn)
        {
            if (bTurn == true)
            {
                GetCameraManager().SetCamera(cCameraManager.eCamera.CAMERA_TURN_RIGHT_IN);
            }
            else
            {
                GetCameraManager().SetCamera(cCameraManager.eCamera.CAMERA_TURN_RIGHT_OUT );
            }
        }
        m_bTurnRight = bTurn;
    }

    /// <summary>
    /// Fetches the game manager's camera manager on first use and caches it.
    /// </summary>
    public cCameraManager GetCameraManager()
    {
        if (m_CameraManager == null)
        {
            m_CameraManager = m_GameManager.m_CameraManager;
        }

        return m_CameraManager;
    }

    /// <summary>
    /// Deactivates the parachute only if it exists and is active itself.
    /// </summary>
    public void DisableParachute()
    {
        if (m_ParachuteAnimator != null
            && m_ParachuteAnimator.gameObject.activeSelf )
        {
            m_ParachuteAnimator.gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// No null check: needs the Animator assigned.
    /// </summary>
    public void SetShooting(bool active)
    {
        m_CharacterAnimator.SetBool(m_ID_bShooting, active);
    }

    /// <summary>
    /// In tutorial mode the Animator restarts directly in "_run", otherwise in "Initial Empty
    /// State". This clears the cached move flags but does not reset m_fSlideTimer,
    /// m_fSlideTimerStat or m_fTouchWallTimer.
    /// </summary>
    public void ResetGame()
    {
        if ( m_GameManager.m_TutorialManager.m_bTutorialEnabled )
        {
            m_CharacterAnimator.Play( "_run", 0, 0.0f );
        }
        else
        {
            m_CharacterAnimator.Play("Initial Empty State", 0, 0.0f);
        }

        m_bJumping = false;
        m_bSliding = false;
        m_bTurnLeft = false;
        m_bTurnRight = false;
        m_CharacterAnimator.SetBool(m_ID_bShooting, false);

        ResetAnimationTriggers();
    }

    /// <summary>
    /// Clears pending triggers and bools first, so a leftover death trigger cannot fire out of the
    /// resurrection. That also clears m_bRessurectionPlayed, so the handshake in Update starts
    /// over. The jump and slide flags are left as they were.
    /// </summary>
    public void ContinueGame()
    {
        ResetAnimationTriggers();
        
        m_CharacterAnimator.Play("_resurrection", 0, 0.0f);

        m_bTurnLeft = false;
        m_bTurnRight = false;
    }

    /// <summary>
    /// True while the base layer is in "Unload Runner", the same state that makes Update call
    /// SwapCharacter.
    /// </summary>
    public bool IsUnloadRunner()
    {
        if ( m_CharacterAnimator == null )
        {
            return false;
        }

        return m_CharacterAnimator.GetCurrentAnimatorStateInfo(0).IsName("Unload Runner");
    }

    public void ResetTransitionToBaseAnimation()
    {
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerTransitionToBase );
    }

    /// <summary>
    /// Shared by ResetGame and ContinueGame. It clears the bools, floats and move/death triggers
    /// and zeroes the local turn value to match the animator. The start, change-runner, boost and
    /// parachute triggers are not reset here.
    /// </summary>
    private void ResetAnimationTriggers()
    {
        m_CharacterAnimator.SetBool( m_ID_bSlide, false );
        m_CharacterAnimator.SetBool( m_ID_bIntroRun, false );
        m_CharacterAnimator.SetBool( m_ID_bBoostJetpack, false );
        m_CharacterAnimator.SetFloat( m_ID_fTurnDirection, 0 );
        m_CharacterAnimator.SetFloat(m_ID_fLaneSwitch, 0);
        m_fTurnDirection = 0;
        m_bRessurectionPlayed = false;

        m_CharacterAnimator.ResetTrigger( m_ID_TriggerJump );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerTouchWallLeft );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerTouchWallRight );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerDeathHit );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerDeathStumble );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerDeathSlide );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerDeathFall );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerAirdrop );
        m_CharacterAnimator.ResetTrigger( m_ID_TriggerTransitionToBase );

        // Make sure animations are set to normal speed
        m_CharacterAnimator.speed = 1;
        if ( m_ParachuteAnimator != null )
        {
            m_ParachuteAnimator.speed = 1;
        }
    }

    /// <summary>
    /// Number of base-transition variations per runner, used as the exclusive upper bound in
    /// TYPE_TRANSITION_TO_BASE. Runners not listed keep the default of 1, which always gives
    /// variation 0.
    /// </summary>
    private int GetBaseTransitionAnimationVariations()
    {
        int iNumVaritaions = 1;

        switch( m_CharacterController.m_CharacterSelected )
        {
            case cCharacterManager.eRunner.AgentDash: 
            case cCharacterManager.eRunner.AgentDash_Groovy:
            case cCharacterManager.eRunner.AgentDash_Tuxedo:
            case cCharacterManager.eRunner.AgentDash_Tacticalturtleneck:
            case cCharacterManager.eRunner.AgentDash_Gold:
            case cCharacterManager.eRunner.AgentDash_blocky:
            case cCharacterManager.eRunner.AgentDash_Swimsuit:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.JoannaGoodtug:
            case cCharacterManager.eRunner.JoannaGoodtug_flying:
            case cCharacterManager.eRunner.JoannaGoodtug_catsuit:

            case cCharacterManager.eRunner.JoannaGoodtug_groovy:
            case cCharacterManager.eRunner.JoannaGoodtug_swimsuit:
            case cCharacterManager.eRunner.JoannaGoodtug_gold:
                {
                    iNumVaritaions = 2;
                    break;
                }
            case cCharacterManager.eRunner.DrQuantumFinger:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.ViscountVoodoo:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.Bobajob:
            case cCharacterManager.eRunner.Bobajob_Formal:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.JawBone:
            case cCharacterManager.eRunner.JawBone_Wrestler:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.TheQueen:
                {
                    iNumVaritaions = 3;
                    break;
                }
            case cCharacterManager.eRunner.DashJr:
            case cCharacterManager.eRunner.DashJr_kungfu:
            case cCharacterManager.eRunner.DashJr_future:
                {
                    iNumVaritaions = 1;
                    break;
                }
            case cCharacterManager.eRunner.AgentRiley:
            case cCharacterManager.eRunner.AgentRiley_camo:
            case cCharacterManager.eRunner.AgentRiley_retro:
            case cCharacterManager.eRunner.AgentRiley_blocky:
                {
                    iNumVaritaions = 1;
                    break;
                }
        }

        return iNumVaritaions;
    }
}
