/*
 * Runs the endless-run lifecycle as one controller per scene. Awake keeps a single instance and
 * sets quality limits from the device. Start finds the character, animation, sections, camera and
 * loading-screen components, and a run then moves through StartIntroRun or StartAirDrop into
 * StartRun, through SetRunnerDead and the staged ContinueGame, and back to a fresh state with
 * RestartGame. Each frame, Update waits for an ad to close, counts down the death timer, or
 * restarts once the results page is up, and it credits play time through UpdateStatsTimers.
 * Distance, score and gem pickups arrive through AddDistance, AddScore and UpdateGemsCollected,
 * which keep float totals here and copy them as integers into the stats save component, while
 * pause state is shared between SetPause, OnApplicationPause and the ad flow.
 */
using UnityEngine;
using System.Collections.Generic;
using ElneRex;

/// <summary>
/// Other classes reach this object through GetInstance. Many methods here also call GetInstance()
/// on themselves, which gives back this same object once Awake has run.
/// </summary>
public class cGameManager : MonoBehaviour {
    /// <summary>
    /// Set by the first Awake. Any later copy of the component destroys its own GameObject in
    /// Awake, so this keeps pointing at the first instance.
    /// </summary>
    private static cGameManager m_Instance = null;
    /// <summary>
    /// Written only by SetPause and RestartGame. While it is true, Update returns before the death
    /// timer, the restart check, the play-time counter and the jump and slide animation updates.
    /// </summary>
    private bool m_bGamePaused;

    /// <summary>
    /// Found in Start from the object tagged Player. Most run methods use it without a null check,
    /// so they must not be called before Start has run.
    /// </summary>
    private cCharacterController m_CharacterController;
    private cLightmapManager m_LightmapManager;

    public cAnimationController m_AnimationController;
    public cSectionsManager m_SectionsManager;
    public cCameraManager m_CameraManager;
    public cInputManager m_InputManager;

    /// <summary>
    /// True from a death until SetRunnerDead(false) or RestartGame. While it is set, GetRunnerSpeed
    /// returns 0 unless it is forced.
    /// </summary>
    private bool m_bRunnerDead;
    /// <summary>
    /// Seconds left before Update ends runner mode after a death. SetRunnerDead sets it from the
    /// death animation time, and it counts down only in unpaused frames while in runner mode.
    /// </summary>
    private float m_fDeadTimer;
    /// <summary>
    /// Turned on by StartRun and by ContinueGame BEGIN. It is cleared when the death timer runs out
    /// and by RestartGame.
    /// </summary>
    private bool m_bRunnerMode;
    private bool m_bExitedViaPause;

    /// <summary>
    /// Holds the part below one second that is left over between frames for UpdateStatsTimers.
    /// </summary>
    private float m_TotalTimer;

    #region RunStats
    /// <summary>
    /// The float distance totals in this region live here, and AddDistance copies them as truncated
    /// ints into the stats save component. RestartGame zeroes the per-run totals and
    /// ResetMissionDistances zeroes the per-mission-set totals.
    /// </summary>
    [HideInInspector]
    public bool m_bGamePausedByPlayer;

    [HideInInspector]
    public bool m_bGamePausedByTutorial;

    [HideInInspector]
    public float m_fDistancePerRun;

    /// <summary>
    /// Distance since the last jump. AddDistance adds to it only while the animation controller
    /// reports no jump, and JumpedStats sets it back to zero.
    /// </summary>
    [HideInInspector]
    public float m_fDistancePerRunNoJump;

    /// <summary>
    /// Distance since the last slide. It grows only while the runner is not sliding, and SlidStats
    /// zeroes it.
    /// </summary>
    [HideInInspector]
    public float m_fDistancePerRunNoSlide;

    /// <summary>
    /// Grows with every AddDistance call, and GemCollectedStats zeroes it on each gem pickup.
    /// </summary>
    [HideInInspector]
    public float m_fDistancePerRunNoGems;

    /// <summary>
    /// Gadget-free distance. GadgetUsedStats zeroes it.
    /// </summary>
    [HideInInspector]
    public float m_fDistancePerRunNoGadgets;

    [HideInInspector]
    public float m_fDistanceJunglePerRun;

    [HideInInspector]
    public float m_fDistanceBasePerRun;

    [HideInInspector]
    public float m_fDistanceTownPerRun;

    [HideInInspector]
    public float m_fDistanceSnowPerRun;

    [HideInInspector]
    public float m_fDistancePerMissionSet;

    [HideInInspector]
    public float m_fDistanceJunglePerMissionSet;

    [HideInInspector]
    public float m_fDistanceBasePerMissionSet;

    [HideInInspector]
    public float m_fDistanceTownPerMissionSet;

    [HideInInspector]
    public float m_fDistanceSnowPerMissionSet;

    /// <summary>
    /// Distance since the world was last shifted back toward the origin. AddDistance shifts the
    /// world each time this passes 1000 and keeps whatever is above 1000.
    /// </summary>
    [HideInInspector]
    public float m_fDistanceAfterWorldPositionReset;

    /// <summary>
    /// Speed gained above the start speed. GetRunnerSpeed adds to it and caps it so that start
    /// speed plus this never exceeds the maximum. EndAirDrop overwrites it and RestartGame zeroes
    /// it.
    /// </summary>
    [HideInInspector]
    public float m_fSpeedIncreased;

    /// <summary>
    /// Countdowns measured in distance units. AddDistance subtracts each distance travelled, so
    /// they can drop below zero, and Start and RestartGame refill them from the tweakables.
    /// </summary>
    [HideInInspector]
    public float m_fNextGadgetPossibleIn;

    [HideInInspector]
    public float m_fNextDCLetterPossibleIn;

    [HideInInspector]
    public float m_fNextMysteryBoxPossibleIn;

    /// <summary>
    /// Runs to wait before another mystery box. MysteryBoxCollected or MysteryBoxSpawned sets it,
    /// and each StartIntroRun lowers it by one, stopping at zero.
    /// </summary>
    [HideInInspector]
    public int m_iMysteryBoxRunCount;

    #endregion
    #region Multipliers
    /// <summary>
    /// Applied by AddScore when its multiplier flag is set, and refreshed from save data by
    /// UpdateScoreMultiplier.
    /// </summary>
    private float m_ScoreMultiplier = 1f;
    /// <summary>
    /// Used by UpdateGemsCollected only when it is above 1, and refreshed from the temporary
    /// diamond multiplier in save data.
    /// </summary>
    private int m_DiamondMultiplier = 1;
    #endregion
    /// <summary>
    /// Loading-screen component on the object tagged FullscreenUI. Each StartFullScreenTransition
    /// method uses it without a null check.
    /// </summary>
    private cLoadingScreen m_FullScreenUI;

    /// <summary>
    /// Not assigned in this class. GetRunnerSpeed, SetRunnerDead, RestartGame and the run-start
    /// methods call it without a null check, so it must be set before a run begins.
    /// </summary>
    [HideInInspector]
    public cBoostsManager m_BoostsManager;

    /// <summary>
    /// Not assigned in this class. Its air-drop end timer drives the air-drop speed in
    /// GetRunnerSpeed.
    /// </summary>
    [HideInInspector]
    public cCameraFollow m_CameraFollow;

    /// <summary>
    /// Stages are passed to ContinueGame in the order BEGIN, PLAY_RESURRECT_ANIMATION,
    /// CONTINUE_GAME. NONE is the resting value, stored by RestartGame and by the last stage.
    /// </summary>
    public enum eContinueStage
    {
        NONE = 0,
        BEGIN,
        PLAY_RESURRECT_ANIMATION,
        CONTINUE_GAME
    }

    /// <summary>
    /// Set by EndAirDrop when the landing phase begins, and cleared by FinishAirDrop and
    /// RestartGame.
    /// </summary>
    [HideInInspector]
    public bool m_bEndAirDrop;

    /// <summary>
    /// Continues taken this run. ContinueGame BEGIN adds one, and StartIntroRun and StartTutorial
    /// zero it together with the paid count and the video flag.
    /// </summary>
    [HideInInspector]
    public int m_ContinueUsed;

    [HideInInspector]
    public int m_PaidContinuesUsed;

    [HideInInspector]
    public bool m_bVideoContinueUsed;

    /// <summary>
    /// True from StartAirDrop until FinishAirDrop or RestartGame. While it is set and no jetpack is
    /// active, GetRunnerSpeed uses the air-drop formula, and OnApplicationPause treats the game as
    /// being in a run.
    /// </summary>
    [HideInInspector]
    public bool m_bStartInAirDrop;

    /// <summary>
    /// Added as a component in Awake, so it lives on this same GameObject and RestartGame resets it
    /// each time.
    /// </summary>
    [HideInInspector]
    public cShootingManager m_pShootingManager;

    [HideInInspector]
    public eContinueStage m_ContinueStage;

    /// <summary>
    /// True between ContinueGame BEGIN and CONTINUE_GAME. RestartGame reads it to re-enable the
    /// runner that BEGIN disabled.
    /// </summary>
    [HideInInspector]
    public bool m_bContinueMode;

    /// <summary>
    /// Only CheckForGemCloner writes it, and only to true. Once the store balance has shown a gem
    /// cloner, gem pickups stay doubled for as long as this component exists.
    /// </summary>
    private bool m_OwnGemCloner;

    /// <summary>
    /// Not assigned here. StartCounter(true, false) runs the resume countdown after a pause, and
    /// StartCounter(false, true) runs the intro-run countdown.
    /// </summary>
    [HideInInspector]
    public cStartCounter m_StartCounter;

    /// <summary>
    /// Cloned into the scene once in Awake.
    /// </summary>
    [HideInInspector]
    public Object m_Tweakables;

    /// <summary>
    /// Set through RegisterAudioManager. The audio calls in this class use it without a null check,
    /// so registration has to happen before any of them.
    /// </summary>
    [HideInInspector]
    public cAudioManager m_AudioManager;

    /// <summary>
    /// These mirror saved settings that store the opposite, disabled, value. ToggleMusic and
    /// ToggleSound flip them and write the setting back.
    /// </summary>
    [HideInInspector]
    public bool m_bMusicEnabled = true;

    [HideInInspector]
    public bool m_bSoundEnabled = true;

    /// <summary>
    /// Loaded in Awake as the inverse of the saved tutorial-played flag.
    /// </summary>
    [HideInInspector]
    public bool m_bShowTutorialOnGameStart;

    /// <summary>
    /// Set in Awake for older iOS device generations. The iPhone-4-quality flag is set only for the
    /// first generation in that group.
    /// </summary>
    [HideInInspector]
    public bool m_bLowQuality;

    [HideInInspector]
    public bool m_bIPhone4Quality;

    [HeaderAttribute("RUNTIME DISPLAY ONLY")]
    public int m_DifficultyLevel = 1;
    /// <summary>
    /// Written on every GetRunnerSpeed call that death does not cut short.
    /// </summary>
    public float m_fCurrentRunnerSpeed;
    public float m_fMaximumRunnerSpeed;

    /// <summary>
    /// True while an interstitial or rewarded video is reported as shown. Update checks it every
    /// frame and undoes the pause and audio changes once the ad framework is no longer active.
    /// </summary>
    private bool m_bAdShowing;
    /// <summary>
    /// Whether music and sound were on when the rewarded video started. Update turns back on only
    /// what ShowContinueVideoAd turned off, then clears these flags.
    /// </summary>
    private bool m_bAdMusicWasPlaying;
    private bool m_bAdSoundWasPlaying;

    /// <summary>
    /// Read from the store's item balance at StartIntroRun. ContinueGame shows the drone button
    /// with this count while it is above zero.
    /// </summary>
    public int m_DroneUsesLeftForRun;

    [HideInInspector]
    public int MAX_NUMBER_OF_SECTIONS_ON_SCENE = 7;

    /// <summary>
    /// Added in Awake. RestartGame reads its enabled flag to choose between tutorial and normal
    /// section setup.
    /// </summary>
    public cTutorialManager m_TutorialManager;

    /// <summary>
    /// Zeroed by StartRun and RestartGame, and not changed anywhere else in this class.
    /// </summary>
    public int m_EnvironmentPerRun;

    /// <summary>
    /// Values are Unity layer indices, so each one must match the layer set up in the project.
    /// Unity allows indices 0 to 31, and 31 is the highest used here.
    /// </summary>
    public enum eLayer
    {
        UI = 5,
        LAYER_PLAYER = 8,
        WATER_FX_COLLISION = 10,
        WATER_COLLISION = 22,
        MOVEMENT_COLLISION = 23,
        OBSTACLE_COLLISION = 24,
        PICKUP_COLLISION = 25,
        GEMS = 26,
        TRIGGER_ANIMATION = 27,
        MISSION_HELPERS = 28,
        DAILY_PLAY_LETTERS = 29,
        ENVIRONMENT_LIGHT_SWTICH = 30,
        MYSTERY_BOX = 31
    }

    /// <summary>
    /// Scratch record filled one field at a time in LogBlockBalancingTelemetry. Because it is a
    /// struct held in a field, those assignments change this instance directly rather than a copy.
    /// </summary>
    struct sBlockBalancingTelemetryLog
    {
        public string blockName;
        public string eventName;
        public string previousBlockName;
        public string helperName;
        public string SpeedOfCharacter;
    }

    sBlockBalancingTelemetryLog m_BlockBalancingTelemetryLog = new sBlockBalancingTelemetryLog();

    /// <summary>
    /// Page names that get a transition sound in OnPageShow and OnPageHide. Only the keys are
    /// looked up.
    /// </summary>
    Dictionary<string, int> m_PagesToDoSoundEffectOn = new Dictionary<string, int>()
    {
        { "Mission_Objectives", 0 },
        { "Gradient_BG_Microfilms", 0 },
        { "Gradient_BG_Gems", 0 },
        { "Store_White_Background_Bottom", 0 },
        { "Leaderboard_White_Background", 0 },
        { "Settings", 0 },
        { "pause_ui_page", 0 },
        { "Results_Results", 0 }
    };

    /// <summary>
    /// Returns null until the first Awake has run.
    /// </summary>
    public static cGameManager GetInstance()
    {
        return m_Instance;
    }

    void Awake()
    {
        // Only the first instance keeps running. A duplicate removes its whole GameObject
        // immediately and returns before touching any shared state.
        if( m_Instance == null )
            m_Instance = this;
        else
        {
            DestroyImmediate(gameObject);
            return;
        }

        // Quality limits depend on device generation only on iOS. The first group gets low quality
        // with 4 sections on the scene, the second group low quality with 5, and every other iOS
        // device 7.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone4 || UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone4S)
            {
                m_bLowQuality = true;
                MAX_NUMBER_OF_SECTIONS_ON_SCENE = 4;

                if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPhone4)
                {
                    m_bIPhone4Quality = true;
                }
            }
            else if (UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPadMini1Gen || UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPodTouch5Gen || UnityEngine.iOS.Device.generation == UnityEngine.iOS.DeviceGeneration.iPad2Gen)
            {
                m_bLowQuality = true;
                MAX_NUMBER_OF_SECTIONS_ON_SCENE = 5;
            }
            else
            {
                MAX_NUMBER_OF_SECTIONS_ON_SCENE = 7;
            }
        }

        // Per-launch defaults: no drone uses, the global time scale back at normal speed, and
        // runner mode off until a run starts.
        m_DroneUsesLeftForRun = 0;
        Time.timeScale = 1f;
        m_Instance = this;
        m_bRunnerMode = false;
        // The lightmap manager must already be on this GameObject. The shooting and tutorial
        // managers are added here, so each belongs to this object.
        m_LightmapManager = gameObject.GetComponent<cLightmapManager>();
        m_pShootingManager = gameObject.AddComponent<cShootingManager>();
        m_TutorialManager = gameObject.AddComponent<cTutorialManager>();
        Instantiate(m_Tweakables);

        // Settings are stored as disabled or played flags, which is why they are negated. Without
        // the save component, the field defaults stay: music and sound on, no tutorial.
        if (cSaveDataComponent_Player.GetInstance())
        {
            m_bShowTutorialOnGameStart = !cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL);

            m_bMusicEnabled = !cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_MUSIC_DISABLED);
            m_bSoundEnabled = !cSaveDataComponent_Player.GetInstance().GetSaveData().GetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_SFX_DISABLED);
        }

    }

	/// <summary>
	/// Runs after every Awake, so the other managers' objects already exist. It wires UI sound
	/// events, caches the scene components this class depends on, and sets up the spawn countdowns.
	/// </summary>
	void Start ()
    {
        // register delegates
        cUIPage.OnPageHide += this.OnPageShow;
        // The page events pass the page name, which is checked against m_PagesToDoSoundEffectOn
        // before a sound plays.
        cUIPage.OnPageShow += this.OnPageShow;
        cUITab.OnTabPressed += PlayTabSound;

        // Starting death delay, used until a death sets it from the animation time.
        m_fDeadTimer = 5f;
        m_CharacterController = (GameObject.FindGameObjectWithTag("Player")).GetComponent<cCharacterController>();

        // Each required component is looked up once and cached. A missing one is reported with
        // Debug.LogError rather than stopping Start.
        if (!m_CharacterController)
        {
            Debug.LogError(gameObject + ": cCharacterController not found!");
        }

        m_AnimationController = FindObjectOfType<cAnimationController>();

        if (!m_AnimationController)
        {
            Debug.LogError(gameObject + ": cAnimationController not found!");
        }

        m_SectionsManager = FindObjectOfType<cSectionsManager>();

        if (!m_SectionsManager)
        {
            Debug.LogError(gameObject + ": cSectionsManager not found!");
        }
        // Camera.main is the first enabled camera tagged MainCamera.
        m_CameraManager = Camera.main.GetComponent<cCameraManager>();

        if (!m_CameraManager)
        {
            Debug.LogError(gameObject + ": cCameraManager not found!");
        }

        m_FullScreenUI = GameObject.FindGameObjectWithTag("FullscreenUI").GetComponent<cLoadingScreen>();

        if (!m_FullScreenUI)
        {
            Debug.LogError(gameObject + ": cLoadingScreen not found!");
        }

        // Spawn countdowns start at their tweakable distances, the same values RestartGame uses.
        // The mystery-box distance is drawn at random.
        m_fNextGadgetPossibleIn = cTweakables.m_PickupSpawnDistance;
        m_fNextDCLetterPossibleIn = cTweakables.m_DailyLetterSpawnDistance;
        RandomiseMysteryBoxDistance();

        // Pages closed with the back button play the back sound.
        cUIPage.OnPageClosedViaBackButton += PlayUIBackSound;
        // Only one touch is reported at a time.
        Input.multiTouchEnabled = false;
    }

    public void PlayUIBackSound()
    {
        m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BACK, null, true);
    }

    public void PlayTabSound()
    {
        m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_BUTTON_PRESS, null, true);
    }

    public cLoadingScreen GetLoadingScreen()
    {
        return m_FullScreenUI;
    }

    public cCharacterController GetCharacterController()
    {
        return m_CharacterController;
    }

    public cLightmapManager GetLightmapManager()
    {
        return m_LightmapManager;
    }

    public cAnimationController GetAnimationController()
    {
        return m_AnimationController;
    }

    public cSectionsManager GetSectionsManager()
    {
        return m_SectionsManager;
    }

    /// <summary>
    /// Works out this frame's runner speed: start speed plus the accumulated increase, capped at
    /// the maximum, then replaced by the jetpack or air-drop speed. Each call that gets past the
    /// death check adds acceleration times Time.deltaTime to the accumulator, so the speed gain
    /// depends on how many calls are made per frame. Passing force returns a speed even while the
    /// runner is dead.
    /// </summary>
    public float GetRunnerSpeed(bool force = false)
    {
        if( m_bRunnerDead && !force )
        {
            return 0f;
        }

        m_fSpeedIncreased += cTweakables.m_fRunnerAcceleration * Time.deltaTime;
        float fNewSpeed = cTweakables.m_fRunnerStartSpeed + m_fSpeedIncreased;

        float fMaxSpeed = cTweakables.GetMaximumSpeed();

        // Clamps the speed and pulls the accumulator back so it stops growing past the cap. For
        // example, start 10, max 20 and accumulator 12 give 22, which is clamped to 20 with the
        // accumulator set back to 10.
        if ( fNewSpeed > fMaxSpeed )
        {
            fNewSpeed = fMaxSpeed;
            m_fSpeedIncreased = fNewSpeed - cTweakables.m_fRunnerStartSpeed;
        }

        // The jetpack takes priority, then the air drop. Neither changes the accumulator, so
        // normal speed resumes from where it was.
        if (m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_JETPACK))
        {
            fNewSpeed = cTweakables.m_fJetpackSpeed;
        }
        else if( m_bStartInAirDrop )
        {
            // Air-drop speed falls in a straight line with the camera's air-drop end timer and
            // never goes below the start speed. A timer of 0 gives the full air-drop speed, 1
            // gives half of it, and from 2 upward the start speed is used.
            fNewSpeed = Mathf.Max(cTweakables.m_fRunnerStartSpeed, ( cTweakables.m_fAirDropSpeed * ( 1f - m_CameraFollow.m_fAirDropEndTimer / 2f ) ) );
        }
		// Kept for display in the inspector: the cap that applied and the speed actually returned.
		m_fMaximumRunnerSpeed = fMaxSpeed;
        m_fCurrentRunnerSpeed = fNewSpeed;
        return fNewSpeed;
    }

    /// <summary>
    /// Unity calls this with true when the app goes to the background and with false when it
    /// returns.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        // Only the side where the app goes away is counted.
        if(cSaveDataComponent_Stats.GetInstance() && pauseStatus)
        {
            cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_TIMES_APPLICATION_PAUSED, 1);
        }

        // When other audio is playing, music and sound are switched off through the toggles, which
        // also save them as disabled in the player settings.
        if( FatApp.GetInstance().IsOtherAudioPlaying() )
        {
            if (m_bMusicEnabled)
            {
                ToggleMusic();
            }
            
            if (m_bSoundEnabled)
            {
                ToggleSound();
            }
        }

        // A pause requested by the player or the tutorial is left alone, so returning to the app
        // does not start the resume countdown by itself.
        if (m_bGamePausedByPlayer || m_bGamePausedByTutorial)
        {
            return;
        }

        if (pauseStatus)
        {
            SetPause(true);
        }
        else
        {
            // In a run with a living runner, resuming goes through the start counter instead of
            // unpausing at once, and any active or queued popup keeps the game paused. Outside a
            // run or after a death, the game unpauses immediately.
            if(m_bRunnerMode || m_bStartInAirDrop || m_bContinueMode)
            {
                if (IsRunnerAlive())
                {
                    if (cPopupManager.GetInstance())
                    {
                        if (cPopupManager.GetInstance().AreAnyPopupsActive() || cPopupManager.GetInstance().AreAnyPopupsInQueue())
                        {
                            return;
                        }
                    }

                    m_StartCounter.StartCounter(true, false);
                }
                else
                {
                    SetPause(false);
                }
            }
            else
            {
                SetPause(false);
            }
        }
    }
	
    /// <summary>
    /// Uses the same run check as OnApplicationPause but also covers the intro run. It only starts
    /// the resume countdown, and does nothing when the runner is dead or no run is in progress.
    /// </summary>
    public void TryUnpauseGameDuringRun()
    {
        if(m_bIntroRunStarted || m_bRunnerMode || m_bStartInAirDrop || m_bContinueMode)
        {
            if(IsRunnerAlive())
            {
                m_StartCounter.StartCounter(true, false);
            }
        }
    }

    /// <summary>
    /// Pauses only if the ad framework reports that the interstitial was actually shown, and Update
    /// unpauses once the framework goes inactive. Audio is left alone here, unlike the rewarded
    /// video.
    /// </summary>
    public void ShowRetryAd()
    {
        if (AdFrameworkManager.GetInstance().CanShowInterstitial("Retry"))
        {
            m_bAdShowing = AdFrameworkManager.GetInstance().ShowInterstitial("Retry");

            if (m_bAdShowing)
            {
                SetPause(true);
            }
        }
    }

    public bool IsAdShowing()
    {
        return m_bAdShowing;
    }

    public void ShowContinueVideoAd()
    {
        // The flag holds the framework's answer, so if the video fails to show, nothing below runs
        // and the game keeps going.
        m_bAdShowing = AdFrameworkManager.GetInstance().ShowRewardedVideo("Continue", "Continue");

        if (m_bAdShowing)
        {
            // Records which audio was on before silencing it, so Update restores exactly that.
            // Music fades out over 1 second, and sound goes through ToggleSound, which saves it as
            // disabled until Update toggles it back.
            m_bAdMusicWasPlaying = m_bMusicEnabled;
            m_bAdSoundWasPlaying = m_bSoundEnabled;

            if (m_bAdMusicWasPlaying)
            {
                m_AudioManager.FadeMusic(false, 1f);
            }

            if (m_bAdSoundWasPlaying)
            {
                ToggleSound();
            }

            SetPause(true);
        }
    }

    /// <summary>
    /// Pausing sets the character, parachute and camera animator speeds to 0 and sets the flag that
    /// makes Update return early. It does not touch Time.timeScale. Unpausing sets the same three
    /// speeds back to 1.
    /// </summary>
    public void SetPause(bool bPaused)
    {
        if (bPaused)
        {
            m_bGamePaused = true;

            if (GetAnimationController())
            {
                if (GetAnimationController().m_CharacterAnimator)
                {
                    GetAnimationController().m_CharacterAnimator.speed = 0f;
                }

                if (GetAnimationController().m_ParachuteAnimator)
                {
                    GetAnimationController().m_ParachuteAnimator.speed = 0f;
                }
            }

            if ( m_CameraManager )
            {
                m_CameraManager.m_Animator.speed = 0f;
            }
        }
        else
        {
            m_bGamePaused = false;

            if (GetAnimationController())
            {
                if (GetAnimationController().m_CharacterAnimator)
                {
                    GetAnimationController().m_CharacterAnimator.speed = 1f;
                }

                if (GetAnimationController().m_ParachuteAnimator)
                {
                    GetAnimationController().m_ParachuteAnimator.speed = 1f;
                }
            }

            if (m_CameraManager)
            {
                m_CameraManager.m_Animator.speed = 1f;
            }
        }
    }

    public bool IsGamePaused()
    {
        return m_bGamePaused;
    }

    /// <summary>
    /// Records a death or a revival. The stats, drone and button work runs only on a change from
    /// alive to dead, so repeated death calls count once. The flag, death timer, normal time scale
    /// and boosts notice run on every call, including revivals.
    /// </summary>
    public void SetRunnerDead(bool bDead, cRunner.eAnimationTime deathType)
    {
        if( bDead && !m_bRunnerDead )
        {
            // One character has a looping wheelchair sound that stops on death. StartIntroRun,
            // ContinueGame and StartTutorial start it again.
            if (m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
            {
                m_AudioManager.StopSound(cAudioManager.eSound.WHEELCHAIR_LOOP, true);
            }

            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);

            // A death on a section of type TYPE_TURN_BOTH also counts as a T-junction death.
            if (m_SectionsManager.m_MainSection.m_Type == cSection.eSectionType.TYPE_TURN_BOTH)
            {
                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_T_JUNCTION, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            }

            // Laser deaths on sections 7 or 8 of the BASE environment are recorded as lava deaths.
            // Every other laser death is recorded as a laser death.
            if(deathType == cRunner.eAnimationTime.DEATH_LASER)
            {
                int nSectionNumber = m_SectionsManager.m_MainSection.m_SectionNumberFromName;

                if ( (nSectionNumber == 8 || nSectionNumber == 7) && m_SectionsManager.m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.BASE)
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LAVA, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                }
                else
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DEATHS_BY_LASER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                }
            }

            // An active drone is switched off with a fall reason for fall and water deaths, and
            // with a hit reason for every other death type.
            if (m_CharacterController.IsDroneActivated())
            {
                if (deathType == cRunner.eAnimationTime.DEATH_FALL || deathType == cRunner.eAnimationTime.DEATH_WATER)
                {
                    m_CharacterController.m_Drone.Deactivate(cDrone.eDeactivationType.PLAYER_DEATH_FALL);
                }
                else
                {
                    m_CharacterController.m_Drone.Deactivate(cDrone.eDeactivationType.PLAYER_DEATH_HIT);
                }
            }

            // The drone button is hidden on every new death. ContinueGame shows it again while
            // uses remain.
            cEasyMenu.GetInstance().HideButton(cButton.eButton.INGAME_USE_DRONE);
        }

        m_bRunnerDead = bDead;
        // The timer length comes from the death type. Revivals from ContinueGame pass COUNT as the
        // type.
        m_fDeadTimer = m_CharacterController.m_cRunnerScript.GetDeathAnimationTime(deathType);
        Time.timeScale = 1f;
        m_BoostsManager.OnRunnerDeath();
    }

    /// <summary>
    /// Sends balancing analytics about the current section, but only in the JUNGLE environment and
    /// only before any BASE area has been completed this game. Two events go out: one named after
    /// the block, with set number, previous block, object type and speed, and a jungle summary with
    /// block and speed.
    /// </summary>
    public void LogBlockBalancingTelemetry(string TypeOfObject)
    {
        if(m_SectionsManager.m_MainSection.m_EnvironmentType == cSectionsManager.eEnvironment.JUNGLE
            && cSaveDataComponent_Stats.GetInstance().GetIntStat( cStatsEnum.eIntStats.INTSTAT_AREA_COMPLETED_BASE,
            cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME) == 0)
        {
            m_BlockBalancingTelemetryLog.blockName = m_SectionsManager.m_MainSection.m_SectionName;
            m_BlockBalancingTelemetryLog.eventName = "Balancing - " + m_BlockBalancingTelemetryLog.blockName;
            m_BlockBalancingTelemetryLog.previousBlockName = m_SectionsManager.m_LastSectionSetName;

            // When there is no previous set name, the previous block name is built from its number
            // padded to two digits, so 3 becomes section_03 and 12 stays section_12.
            if(m_BlockBalancingTelemetryLog.previousBlockName == string.Empty)
            {
                m_BlockBalancingTelemetryLog.previousBlockName = "section_" + m_SectionsManager.m_LastSectionNumber.ToString("D").PadLeft(2, '0');
            }

            m_BlockBalancingTelemetryLog.helperName = GetInstance().GetSectionsManager().m_MainSection.m_CurrentSectionSetNumber;
            // Forced so that a speed is reported even after a death. The call also adds one more
            // acceleration step to the accumulator. The speed is truncated to an int, so 14.8 is
            // logged as 14.
            m_BlockBalancingTelemetryLog.SpeedOfCharacter = ((int)GetInstance().GetRunnerSpeed(true)).ToString();

            cAnalyticsManager.GetInstance().LogEvent( m_BlockBalancingTelemetryLog.eventName,
                                                      "Set Number",
                                                      m_BlockBalancingTelemetryLog.helperName,
                                                      "Previous Block",
                                                      m_BlockBalancingTelemetryLog.previousBlockName,
                                                      "Type",
                                                      TypeOfObject,
                                                      "Speed",
                                                      m_BlockBalancingTelemetryLog.SpeedOfCharacter);

            cAnalyticsManager.GetInstance().LogEvent( "Balancing - Jungle",
                                                      "Block",
                                                      m_BlockBalancingTelemetryLog.blockName,
                                                      "Speed",
                                                      m_BlockBalancingTelemetryLog.SpeedOfCharacter);
        }
    }
    /// <summary>
    /// Runs every frame in one of three exclusive modes: an ad is showing, the game is paused, or
    /// normal play. Only normal play reaches the stats timer and the jump and slide animation
    /// updates.
    /// </summary>
    void Update ()
    {
        // While an ad is up, nothing else runs. Once the framework reports inactive, the audio
        // changed by ShowContinueVideoAd is restored, the game unpauses, and the frame ends there.
        if(m_bAdShowing)
        {
            if (AdFrameworkManager.GetInstance().IsActive())
            {
                return;
            }

            m_bAdShowing = false;//might be closed from back button pshe if still showing when coming back

            if (m_bAdMusicWasPlaying)
            {
                GetInstance().m_AudioManager.FadeMusic(true, 0.5f);
                m_bAdMusicWasPlaying = false;
            }

            if(m_bAdSoundWasPlaying)
            {
                GetInstance().ToggleSound();
                m_bAdSoundWasPlaying = false;
            }

            SetPause(false);
            return;
        }
        else
        {
            if (m_bGamePaused)
            {
                return;
            }

            // After a death in runner mode, the death animation gets m_fDeadTimer seconds. When
            // the timer runs out, runner mode ends and the game-over music starts, which sends
            // later frames to the next branch.
            if (m_bRunnerDead && m_bRunnerMode)
            {
                m_fDeadTimer -= Time.deltaTime;

                if (m_fDeadTimer < 0f)
                {
                    m_bRunnerMode = false;
                    GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.GAME_OVER);
                }
            }
            else if (m_bRunnerDead && cUIManager.GetInstance().IsPageVisible("Results_Results"))
            {
                // When the runner is dead outside runner mode and the results page is visible, the
                // game resets and the animation controller is told a game has started. RestartGame
                // clears the dead flag, so this happens once each time results are reached.
                RestartGame();
                GetAnimationController().TriggerGameStarted();
                GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.RESULTS);
            }
        }

        // Skipped while paused or during an ad, so play time builds up only in frames that reach
        // this point.
        UpdateStatsTimers();

        if (m_bRunnerMode)
        {
            // Jump and slide animation state is pushed only during a run.
            m_AnimationController.SetJumping();
			m_AnimationController.SetSliding();
        }
    }

    /// <summary>
    /// Records a gem pickup. increase is credited to the score and the total gem stats, while
    /// increaseBy starts at 1 and feeds the environment and colour breakdowns, and both get the
    /// same multipliers. For example, increase 5 with a gem cloner and a diamond multiplier of 3
    /// gives 30 to the totals and 6 to the breakdowns.
    /// </summary>
    public void UpdateGemsCollected(int increase, cGems.eGemType gemType)
    {
        int increaseBy = 1;

        if (m_OwnGemCloner)
        {
            increase *= 2;
            increaseBy *= 2;
        }

        if (m_DiamondMultiplier > 1)
        {
            increase *= m_DiamondMultiplier;
            increaseBy *= m_DiamondMultiplier;
        }
        // Runs before any counting, so each pickup closes out and resets the no-gems streak.
        GemCollectedStats();

        cFatStoreManager.GetInstance().LevelUpIncScore("mainLevel","gemsScore", increase);
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increase);

        // Gems picked up while the magnet boost is active are also counted separately, using the
        // full increase.
        if (GetInstance().m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_MAGNET))
        {
            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WITH_MAGNET, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increase);
        }

        // Environment breakdown. An environment not listed here adds nothing.
        switch (GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
        {
            case cSectionsManager.eEnvironment.JUNGLE:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                }
                break;
            case cSectionsManager.eEnvironment.BASE:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                }
                break;
            case cSectionsManager.eEnvironment.SNOW:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                }
                break;
            case cSectionsManager.eEnvironment.TOWN:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                }
                break;
        }

        // Colour breakdown, with each colour also split by environment. Gem types other than these
        // three add only to the totals above.
        switch (gemType)
        {
            case cGems.eGemType.WHITE:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);

                    switch (GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
                    {
                        case cSectionsManager.eEnvironment.JUNGLE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.BASE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.SNOW:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.TOWN:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_WHITE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                    }
                }
                break;

            case cGems.eGemType.BLUE:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);

                    switch (GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
                    {
                        case cSectionsManager.eEnvironment.JUNGLE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.BASE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.SNOW:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.TOWN:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_BLUE_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                    }
                }
                break;
            case cGems.eGemType.RED:
                {
                    cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);

                    switch (GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
                    {
                        case cSectionsManager.eEnvironment.JUNGLE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_JUNGLE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.BASE:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_BASE_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.SNOW:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_SNOW_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                        case cSectionsManager.eEnvironment.TOWN:
                            {
                                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_GEMS_RED_TOWN_COLLECTED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, increaseBy);
                            }
                            break;
                    }
                }
                break;
        }
    }

    public bool IsRunnerAlive()
    {
        return !m_bRunnerDead;
    }

    public bool IsRunnerMode()
    {
        return m_bRunnerMode;
    }

    public bool IsRunnerAliveAndRunnerMode()
    {
        return !m_bRunnerDead && m_bRunnerMode;
    }

    public void SetExitedViaPause(bool value)
    {
        m_bExitedViaPause = value;
    }

    public bool GetExitedViaPause()
    {
        return m_bExitedViaPause;
    }

    /// <summary>
    /// True from StartIntroRun until StartRun or RestartGame. It lets TryUnpauseGameDuringRun treat
    /// the intro as part of a run.
    /// </summary>
    bool m_bIntroRunStarted;
    public bool IsIntroRunStarted()
    {
        return m_bIntroRunStarted;
    }

    /// <summary>
    /// Starts a run from the hub. It clears player and tutorial pauses, starts the intro countdown,
    /// animation and camera, and zeroes the continue counters, then PrepareStartRun resets the
    /// per-run stats before music, boosts and the drone allowance are set up. Runner mode itself
    /// turns on only later, in StartRun.
    /// </summary>
    public void StartIntroRun()
    {
        m_bIntroRunStarted = true;
        m_AudioManager.ToggleInGameSounds(m_bSoundEnabled);
        m_AudioManager.ChangeAmbient(m_SectionsManager.m_LastPlacedEnvironment);

        m_bGamePausedByPlayer = false;
        m_bGamePausedByTutorial = false;

        m_StartCounter.StartCounter(false, true);
        m_AnimationController.StartIntroRun();
        m_CameraManager.SetCamera(cCameraManager.eCamera.CAMERA_HQ_START_RUN);
        m_ContinueUsed = 0;
        m_PaidContinuesUsed = 0;
        m_bVideoContinueUsed = false;
        PrepareStartRun();

        m_AudioManager.PlayMusic(cAudioManager.eMusic.RUN_1);

        if (m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
        {
            m_AudioManager.TryPlaySound(cAudioManager.eSound.WHEELCHAIR_LOOP, null, true);
        }

        m_BoostsManager.OnRunStart();

        // One run of the mystery-box wait passes each time a run starts.
        if (m_iMysteryBoxRunCount > 0)
        {
            m_iMysteryBoxRunCount--;
        }

        // Drone uses for the run equal the store's current balance at this moment.
        m_DroneUsesLeftForRun = cFatStoreManager.GetInstance().GetItemBalance("Standard_Drone");
    }

    /// <summary>
    /// Resets the current-game and mission stat periods and then increments the run counters in
    /// every period. It has to run before any run stats are recorded, because the reset would wipe
    /// them.
    /// </summary>
    public void PrepareStartRun()
    {
        cUIManager.GetInstance().EnableGraphicsRaycasting(true);
        cSaveDataComponent_Stats saveComponent = cSaveDataComponent_Stats.GetInstance();
        saveComponent.ResetToDefault(cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        saveComponent.ResetToDefault(cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_BOOT, 1);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_STARTED, 1);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_BOUGHT, 1);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_CHARACTER_CHANGED, 1);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_MISSION_COMPLETED, 1);
        saveComponent.IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_RUNS_SINCE_STARTING_AREA_CHANGED, 1);
        cSaveDataComponent_Player.GetInstance().GetSaveData().IncrementSocialButtonRunCounter();


        // Starting-area stat for the section the run begins on. BASE and any other value fall to
        // default and are not counted.
        switch(GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
        {
            case cSectionsManager.eEnvironment.JUNGLE:
            saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cSectionsManager.eEnvironment.TOWN:
            saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
             break;
            case cSectionsManager.eEnvironment.SNOW:
            saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_STARTING_AREA_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;

            default:break;
        }

        // Stat for the equipped character, cast from the saved int. Characters without a case here
        // are not counted.
        cCharacterManager.eRunner runner = (cCharacterManager.eRunner)cSaveDataComponent_Player.GetInstance().GetSaveData().GetEquippedCharacter();
        switch(runner)
        {
            case cCharacterManager.eRunner.AgentDash: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.AgentDash_Groovy: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GROOVY_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.AgentDash_Tuxedo: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TUXEDO_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.AgentDash_Tacticalturtleneck : saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_TACTICALTURTLENECK_DASH, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;

            case cCharacterManager.eRunner.JoannaGoodtug: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.JoannaGoodtug_flying: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_FLYING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.JoannaGoodtug_catsuit : saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_CATSUIT, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.JoannaGoodtug_groovy: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_GROOVY, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.JoannaGoodtug_swimsuit: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_SWIMSUIT, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;

            case cCharacterManager.eRunner.DrQuantumFinger: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DR_QUANTUM_FINGER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.ViscountVoodoo: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_VISCOUNT_VOODOO, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.Bobajob : saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_BOBAJOB, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.JawBone: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_JAWBONE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.TheQueen: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_THE_QUEEN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
            case cCharacterManager.eRunner.DashJr : saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USE_DASH_JR, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
            break;
			case cCharacterManager.eRunner.AgentDash_blocky: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH_BLOCKY, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.AgentRiley_blocky: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_RILEY_BLOCKY, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.DashJr_future: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DASH_JR_FUTURE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.DashJr_kungfu: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_DASH_JR_KUNGFU, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.AgentRiley_camo: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_RILEY_CAMO, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.AgentRiley_retro: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_RILEY_RETRO, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.AgentDash_Swimsuit: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH_SWIMSUIT, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.AgentDash_Gold: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_AGENT_DASH_GOLD, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.JoannaGoodtug_gold: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_GOODTUG_GOLD, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.JawBone_Wrestler: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_JAWBONE_WRESTLER, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
			case cCharacterManager.eRunner.Bobajob_Formal: saveComponent.IncrementStat(cStatsEnum.eIntStats.INTSTAT_CHARACTER_USED_BOBAJOB_FORMAL, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
			break;
            default:break;
        }

        // Order matters here: the perk score multiplier is applied and the temporary multiplier
        // cleared to 0 before m_ScoreMultiplier is read from save data, so the value read reflects
        // both changes.
        cCharacterPerkManager.GetInstance().SetPerkScoreMultiplier();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetTemporaryScoreMultiplier(0f);
        GetInstance().UpdateScoreMultiplier();
        cCharacterPerkManager.GetInstance().SetPerkDiamondMultiplier();

        // we don't know if the user has the gem cloner until we sync
        if (!cFatStoreManager.GetInstance().IsWaitingForSoomlaSync())
        {
            // If a store sync is still pending, m_OwnGemCloner keeps its current value.
            // ContinueGame and StartTutorial check again without waiting on the sync.
            CheckForGemCloner();
        }
    }

    public void UpdateScoreMultiplier()
    {
        m_ScoreMultiplier = cSaveDataComponent_Player.GetInstance().GetSaveData().GetScoreMultiplier(true);
    }

    public void UpdateDiamondMultiplier()
    {
        m_DiamondMultiplier = cSaveDataComponent_Player.GetInstance().GetSaveData().GetTemporaryDiamondMultiplier();
    }

    /// <summary>
    /// Enters a run by air drop instead of the intro run. It records the air drop, cancels any
    /// pending countdown, starts the character and camera drop and the wind sound, and then
    /// StartRun switches runner mode on.
    /// </summary>
    public void StartAirDrop()
    {
        cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_AIRDROPS_USED, 1);

        // BASE has no air-drop stat here.
        switch(GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
        {
            case cSectionsManager.eEnvironment.JUNGLE: cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_AIRDROPS_JUNGLE, 1);
            break;
            case cSectionsManager.eEnvironment.TOWN: cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_AIRDROPS_TOWN, 1);
            break;
            case cSectionsManager.eEnvironment.SNOW: cSaveDataComponent_Stats.GetInstance().IncrementStatAllPeriods(cStatsEnum.eIntStats.INTSTAT_AIRDROPS_SNOW, 1);
            break;
            default:break;
        }

		m_StartCounter.CancelCounter();
        m_CharacterController.StartAirDrop();
        m_CameraManager.StartAirDrop();
        m_CameraFollow.UpdatePosition();
        m_AudioManager.TryPlaySound(cAudioManager.eSound.AIRDROP_WIND_LOOP, null, true);
        m_bStartInAirDrop = true;
		StartRun();
    }

	/// <summary>
	/// Shared entry into runner mode for the air drop, the tutorial and the intro path. It ends the
	/// intro flag, shows the pause button and starts mission checking.
	/// </summary>
	public void StartRun()
	{
		m_bIntroRunStarted = false;
		cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_PAUSE);
		m_bRunnerMode = true;
		cMissionManager.GetInstance().BeginMissionCheck();
        m_EnvironmentPerRun = 0;
	}

    /// <summary>
    /// Starts the landing. The speed accumulator is seeded in proportion to the section's placement
    /// value, so a value of 5 gives 16 times the acceleration. The air-drop flag stays set, so
    /// GetRunnerSpeed keeps its air-drop formula until FinishAirDrop.
    /// </summary>
    public void EndAirDrop()
    {
        m_fSpeedIncreased = m_SectionsManager.m_MainSection.m_PlacedOnEnvironment * 3.2f * cTweakables.m_fRunnerAcceleration;

        m_AudioManager.StopSound(cAudioManager.eSound.AIRDROP_WIND_LOOP, false);
        m_AudioManager.TryPlaySound(cAudioManager.eSound.AIRDROP, null, true);
        m_bEndAirDrop = true;
        GetAnimationController().TriggerAnimation(cAnimationController.eType.TYPE_PARACHUTE);
    }

    /// <summary>
    /// Returns false, rather than calling into anything, while any of the four references is
    /// missing. Once all four exist, every one of their loaded flags must be true.
    /// </summary>
    public bool IsGameLoaded()
    {
        if( m_SectionsManager && m_SectionsManager.m_PoolManager &&
            m_CharacterController && cUIManager.GetInstance())
        {
            return m_SectionsManager.IsEnvironmentLoaded() &&
                m_CharacterController.IsCharacterReady() &&
                m_SectionsManager.m_PoolManager.m_bPoolLoaded &&
                cUIManager.GetInstance().m_bLoaded;
        }
        return false;
    }

    /// <summary>
    /// Each transition method turns on the white overlay before asking the loading screen to
    /// animate it.
    /// </summary>
    public void StartFullScreenTransitionToWhiteForAirdrop()
    {
        m_FullScreenUI.m_WhiteScreen.SetActive(true);
        m_FullScreenUI.StartFullScreenTransitionToWhiteForAirdrop();
    }

    /// <summary>
    /// Quitting also ends the store's level tracking for the main level and switches the tutorial
    /// off.
    /// </summary>
    public void StartFullScreenTransitionOnGameQuit()
    {
        m_FullScreenUI.m_WhiteScreen.SetActive(true);
        cFatStoreManager.GetInstance().LevelUpEndLevel("mainLevel", false);
        m_FullScreenUI.StartFullScreenStrasitonOnQuit();
        GetInstance().m_TutorialManager.SetTutorialStage(cTutorialManager.eStage.NOT_ACTIVE);
    }

    public void StartFullScreenTransitionOnTutorialStart()
    {
        m_FullScreenUI.m_WhiteScreen.SetActive(true);
        m_FullScreenUI.StartFullScreenTransitionOnTutorialStart();
    }

    public void StartFullScreenTransitionOnDroneCollision()
    {
        m_FullScreenUI.m_WhiteScreen.SetActive(true);
        m_FullScreenUI.StartFullScreenTransitionDrone();
    }

    /// <summary>
    /// Ends the air-drop state set by StartAirDrop and EndAirDrop, turns runner collisions back on,
    /// and removes the parachute and the magnet.
    /// </summary>
    public void FinishAirDrop()
    {
        m_bEndAirDrop = false;
        m_bStartInAirDrop = false;
        cTweakables.m_bRunnerCollisionsDisabled = false;
        GetAnimationController().DisableParachute();
        m_CharacterController.SwitchMagnet(false);
    }

    /// <summary>
    /// Zeroes only the per-mission-set totals. The per-run totals are left for RestartGame.
    /// </summary>
    public void ResetMissionDistances()
    {
        m_fDistancePerMissionSet = 0f;
        m_fDistanceJunglePerMissionSet = 0f;
        m_fDistanceBasePerMissionSet = 0f;
        m_fDistanceTownPerMissionSet = 0f;
        m_fDistanceSnowPerMissionSet = 0f;

        return;
    }

    /// <summary>
    /// Returns the whole game to its state before a run. It zeroes per-run and mission distances,
    /// reapplies perk multipliers, refills spawn countdowns, clears continue, air-drop, death and
    /// pause state, and calls ResetGame on every subsystem. Sections are then prepared for either a
    /// tutorial or a normal start, depending on the tutorial manager.
    /// </summary>
    public void RestartGame()
    {
        m_bIntroRunStarted = false;
        m_bGamePausedByPlayer = false;
        m_bGamePausedByTutorial = false;

        m_EnvironmentPerRun = 0;

        m_fDistancePerRun = 0f;
        m_fDistanceJunglePerRun = 0f;
        m_fDistanceBasePerRun = 0f;
        m_fDistanceTownPerRun = 0f;
        m_fDistanceSnowPerRun = 0f;

        m_fDistancePerRunNoGadgets = 0f;
        m_fDistancePerRunNoGems = 0f;
        m_fDistancePerRunNoSlide = 0f;
        m_fDistancePerRunNoJump = 0f;
        ResetMissionDistances();

        cCharacterPerkManager.GetInstance().SetPerkScoreMultiplier();
        cCharacterPerkManager.GetInstance().SetPerkDiamondMultiplier();

        cEasyMenu.GetInstance().HideBar(cIngameProgressBar.eProgressBar.SHOOTING);

        m_fDistanceAfterWorldPositionReset = 0;
        m_fSpeedIncreased = 0;

        m_fNextGadgetPossibleIn = cTweakables.m_PickupSpawnDistance;
        m_fNextDCLetterPossibleIn = cTweakables.m_DailyLetterSpawnDistance;
        RandomiseMysteryBoxDistance();

        m_DifficultyLevel = 1;

        // Must run before m_bContinueMode is cleared. Otherwise a restart during a continue would
        // leave the runner disabled by ContinueGame BEGIN.
        if (GetInstance().m_bContinueMode)
        {
            GetCharacterController().SetRunnerEnabled(true);
        }

        m_ContinueStage = eContinueStage.NONE;
        m_bContinueMode = false;

        m_BoostsManager.ResetGame();
        m_CharacterController.ResetGame();
        m_SectionsManager.ResetGame();
        m_AnimationController.ResetGame();
        m_CameraManager.ResetGame();
        m_CameraFollow.ResetGame();
        cEasyMenu.GetInstance().ResetGame();
        m_AudioManager.ResetGame();
        m_bStartInAirDrop = false;
        m_bEndAirDrop = false;

        m_bRunnerDead = false;
        m_bRunnerMode = false;
        m_pShootingManager.ResetGame();

        GetCharacterController().SetInvincible(false);
        GetCharacterController().SwitchCloakEffect(false, false);

        // The tutorial manager's enabled flag picks the section layout. StartTutorial enables it
        // before calling this method.
        if (!GetInstance().m_TutorialManager.m_bTutorialEnabled)
        {
            GetInstance().m_SectionsManager.PrepareGameStart();
        }
        else
        {
            GetInstance().m_SectionsManager.PrepareTutorialStartSections();
        }

        m_bGamePaused = false;
        cMissionManager.GetInstance().EndMissionCheck();

        // Ambient is picked after the sections are prepared, from the last environment placed.
        m_AudioManager.ChangeAmbient(m_SectionsManager.m_LastPlacedEnvironment);
    }

    public cSectionsManager.eEnvironment GetCurrentStartSection()
    {
        return cTweakables.m_StartInEnvironment;
    }

    /// <summary>
    /// Restarts only when the area actually changes. Picking the current area again does nothing.
    /// </summary>
    public void ChangeStartSection(cSectionsManager.eEnvironment area)
    {
        if( cTweakables.m_StartInEnvironment != area )
        {
            cTweakables.m_StartInEnvironment = area;
            RestartGame();
            if(GetInstance().GetAnimationController() != null)
            {
                GetInstance().GetAnimationController().TriggerGameStarted();
            }
        }
    }

    /// <summary>
    /// Score is multiplied as a float and then truncated once, so 3 points at a 1.5 multiplier add
    /// 4, and any result under 1 adds 0. The same int goes to the store's level score and to the
    /// points stat.
    /// </summary>
    public void AddScore( float fScore, bool scoreMultiplier = true )
    {
        float fScoreToAdd = fScore;

        if(scoreMultiplier)
        {
            fScoreToAdd *= m_ScoreMultiplier;
        }

        cFatStoreManager.GetInstance().LevelUpIncScore("mainLevel","mainScore", (int)fScoreToAdd);
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)fScoreToAdd);
    }

    /// <summary>
    /// Called with the distance moved since the last call. It turns that distance into score,
    /// advances the spawn countdowns, adds to every distance total, and then overwrites the
    /// distance stats with the truncated totals.
    /// </summary>
    public void AddDistance( float fDistance )
    {
        AddScore(fDistance * cTweakables.m_ScorePerMeter);
        m_fNextGadgetPossibleIn -= fDistance;
        m_fNextDCLetterPossibleIn -= fDistance;
        m_fNextMysteryBoxPossibleIn -= fDistance;
        m_fDistanceAfterWorldPositionReset += fDistance;
        m_fDistancePerRun += fDistance;
        m_fDistancePerMissionSet += fDistance;

        // Streak totals grow only while the matching action is not happening. JumpedStats,
        // SlidStats, GemCollectedStats and GadgetUsedStats zero them.
        if (!GetAnimationController().IsSliding())
        {
            m_fDistancePerRunNoSlide += fDistance;
        }

        if (!GetAnimationController().IsJumping())
        {
            m_fDistancePerRunNoJump += fDistance;
        }

        m_fDistancePerRunNoGems += fDistance;

        if(!m_BoostsManager.IsBoostActive(cBoostsManager.eBoosts.BOOST_COUNT))
        {
            m_fDistancePerRunNoGadgets += fDistance;
        }

        switch(GetInstance().GetSectionsManager().m_MainSection.m_EnvironmentType)
        {
            case cSectionsManager.eEnvironment.JUNGLE : m_fDistanceJunglePerRun += fDistance; m_fDistanceJunglePerMissionSet += fDistance;
            break;
            case cSectionsManager.eEnvironment.BASE: m_fDistanceBasePerRun += fDistance; m_fDistanceBasePerMissionSet += fDistance;
            break;
            case cSectionsManager.eEnvironment.SNOW : m_fDistanceSnowPerRun += fDistance; m_fDistanceSnowPerMissionSet += fDistance;
            break;
            case cSectionsManager.eEnvironment.TOWN : m_fDistanceTownPerRun += fDistance; m_fDistanceTownPerMissionSet += fDistance;
            break;
        }

        cSaveDataComponent_Stats saveComponent = cSaveDataComponent_Stats.GetInstance();

        // Stats are set, not incremented, from the running float totals, so truncation does not
        // pile up. Two steps of 10.6 record 21, not 20.
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistancePerRun );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistanceJunglePerRun );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistanceBasePerRun );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistanceTownPerRun );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistanceSnowPerRun );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistancePerRunNoJump );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistancePerRunNoSlide );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistancePerRunNoGems );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, (int)m_fDistancePerRunNoGadgets );

        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistancePerMissionSet );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistanceJunglePerMissionSet );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistanceBasePerMissionSet );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistanceTownPerMissionSet );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistanceSnowPerMissionSet );
        // The mission period gets the same streak totals as the current game, since there are no
        // separate per-mission streak fields.
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistancePerRunNoJump );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistancePerRunNoSlide );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistancePerRunNoGems );
        saveComponent.SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS, (int)m_fDistancePerRunNoGadgets );

        // Every 1000 units the world is shifted so the runner returns near the origin. The integer
        // x and z of the position are subtracted from the sections and the character, and y is
        // kept. For example, position (12.7, 3, 1048.4) shifts by (12, 0, 1048) and leaves the
        // runner at (0.7, 3, 0.4).
        if (m_fDistanceAfterWorldPositionReset > 1000f)
        {
            Vector3 newReset = GetCharacterController().selfTransform.position;
            newReset.x = (int)newReset.x;
            newReset.y = 0f;
            newReset.z = (int)newReset.z;
            GetInstance().m_SectionsManager.ResetWorldPosition(newReset);
            GetCharacterController().selfTransform.position -= newReset;
            // Subtracting 1000 instead of zeroing keeps the overshoot for the next shift.
            m_fDistanceAfterWorldPositionReset -= 1000f;
        }
    }

    public bool GetContinueState()
    {
        return m_bContinueMode;
    }

    /// <summary>
    /// Called once per stage. BEGIN revives the run in continue mode with the runner disabled,
    /// PLAY_RESURRECT_ANIMATION enables the runner and plays the revival while it still counts as
    /// dead, and CONTINUE_GAME makes the runner alive and ends continue mode. Any other stage only
    /// rechecks the gem cloner.
    /// </summary>
    public void ContinueGame(eContinueStage stage)
    {
        CheckForGemCloner();

        if (stage == eContinueStage.BEGIN)
        {
            // A drone still active from before the death is switched off with a reset reason.
            if (m_CharacterController.m_Drone)
            {
                m_CharacterController.m_Drone.Deactivate(cDrone.eDeactivationType.GAME_RESET);
            }
            // Counted once per BEGIN. StartIntroRun and StartTutorial zero the count for the next
            // run.
            m_ContinueUsed++;
            m_bContinueMode = true;
            GetCharacterController().SetRunnerEnabled(false);
            m_CameraManager.ContinueGame();
            // Revives with COUNT as the type. Since this is a change from dead to alive, the death
            // stats are skipped.
            SetRunnerDead(false, cRunner.eAnimationTime.COUNT);
            m_bRunnerMode = true;
            m_ContinueStage = stage;
            m_AudioManager.PlayMusic(cAudioManager.eMusic.RUN_1);
            m_CharacterController.ContinueGame();
            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_CONTINUES_USED, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
        }
        else if (stage == eContinueStage.PLAY_RESURRECT_ANIMATION)
        {
            // The runner disabled at BEGIN is enabled again for the revival animation.
            GetCharacterController().SetRunnerEnabled(true);
            GetAnimationController().ContinueGame();
            // The runner is marked dead again during the animation, so speed stays 0 and the run
            // does not advance. The flag is set first, so the call sees no alive-to-dead change
            // and the death's stats and side effects do not run again.
            m_bRunnerDead = true;
            SetRunnerDead(true, cRunner.eAnimationTime.COUNT);
            m_ContinueStage = stage;
        }
        else if (stage == eContinueStage.CONTINUE_GAME)
        {
            // The runner is truly alive now, so GetRunnerSpeed returns a speed again.
            SetRunnerDead(false, cRunner.eAnimationTime.COUNT);
            m_bContinueMode = false;
            m_ContinueStage = eContinueStage.NONE;
            m_BoostsManager.ContinueGame();
            cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_PAUSE);

            if (m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
            {
                m_AudioManager.TryPlaySound(cAudioManager.eSound.WHEELCHAIR_LOOP, null, true);
            }

            // The drone button comes back only while uses remain, and it shows the remaining
            // count.
            if (m_DroneUsesLeftForRun > 0)
            {
                cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_USE_DRONE, m_DroneUsesLeftForRun);
            }
        }
    }

    public int GetContinuesUsed()
    {
        return m_ContinueUsed;
    }

    public void IncreasePaidContinuesUses()
    {
        m_PaidContinuesUsed++;
    }

    public int GetPaidContinuesUsed()
    {
        return m_PaidContinuesUsed;
    }

    private void CheckForGemCloner()
    {
        if(!m_OwnGemCloner && cFatStoreManager.GetInstance().GetItemBalance("Gem_Cloner")> 0)
        {
            m_OwnGemCloner = true;
        }
    }

    /// <summary>
    /// Credits whole seconds of play time, at most one second per frame, with the rest kept in
    /// m_TotalTimer for later frames. Nothing builds up until a main section exists. A second that
    /// passes while the stats component is missing is used up without being recorded.
    /// </summary>
    private void UpdateStatsTimers()
    {
        if (GetInstance().GetSectionsManager().m_MainSection == null)
        {
            return;
        }

        m_TotalTimer += Time.deltaTime;

        if (m_TotalTimer > 1f)
        {
            m_TotalTimer -= 1f;

            if (cSaveDataComponent_Stats.GetInstance() == null)
            {
                return;
            }

            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TOTAL_TIME_PLAYED, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, 1);

            // Run time and its per-environment split count only in runner mode.
            if (m_bRunnerMode)
            {
                cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);

                switch (m_SectionsManager.m_MainSection.m_EnvironmentType)
                {
                case cSectionsManager.eEnvironment.JUNGLE:
                        {
                            cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_JUNGLE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        }
                        break;
                case cSectionsManager.eEnvironment.TOWN:
                        {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_TOWN, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                        }
                        break;
                case cSectionsManager.eEnvironment.SNOW:
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_SNOW, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    }
                    break;
                case cSectionsManager.eEnvironment.BASE:
                    {
                        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_TIME_RUN_BASE, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME, 1);
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Ends a no-jump streak. The current game's streak is added to the all-time total and checked
    /// against the high score, and then the streak starts again from 0.
    /// </summary>
    public void JumpedStats()
    {
        int lastRunSinceJump = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING,cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        //Put the longest flight between Jumps into total No Jump flights.
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, lastRunSinceJump);
        //Check longest
        cSaveDataComponent_Stats.GetInstance().HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_JUMPING, lastRunSinceJump);
        //reset  distance since jump
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS,0); 
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_JUMPING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME,0);

        // Missions that track this streak get a zero event and have their progress reset.
        cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_JUMPING, 0, false);
        cMissionManager.GetInstance().ResetMissionProgress(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_JUMPING);

        // The float must be zeroed as well, or the next AddDistance would write the old streak
        // back into the stat.
        m_fDistancePerRunNoJump = 0;
    }

    /// <summary>
    /// Same steps as JumpedStats, for the no-sliding streak.
    /// </summary>
    public void SlidStats()
    {
        int lastRunSinceJump = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING,cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, lastRunSinceJump);
        //Check longest
        cSaveDataComponent_Stats.GetInstance().HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_SLIDING, lastRunSinceJump);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS,0);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_SLIDING, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME,0);

        cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_SLIDING, 0, false);
        cMissionManager.GetInstance().ResetMissionProgress(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_SLIDING);
        m_fDistancePerRunNoSlide = 0;
    }

    /// <summary>
    /// Same steps, for the no-gems streak. UpdateGemsCollected calls it on every pickup.
    /// </summary>
    public void GemCollectedStats()
    {
        int lastRunSinceJump = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS,cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        //Put the longest flight between gem collection into total No Gem flights.
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, lastRunSinceJump);
        //Check longest
        cSaveDataComponent_Stats.GetInstance().HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_GEMS, lastRunSinceJump);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS,0);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GEMS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME,0);

        cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GEMS, 0, false);
        cMissionManager.GetInstance().ResetMissionProgress(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GEMS);
        m_fDistancePerRunNoGems = 0;
    }

    /// <summary>
    /// Same steps, for the no-gadgets streak.
    /// </summary>
    public void GadgetUsedStats()
    {
        int lastRunSinceJump = cSaveDataComponent_Stats.GetInstance().GetIntStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS,cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
        //Put the longest flight between powerups into total No powerup flights.
        cSaveDataComponent_Stats.GetInstance().IncrementStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_ALL_TIME, lastRunSinceJump);
        //Check longest
        cSaveDataComponent_Stats.GetInstance().HighScoreStatCheckAllPeriods(cStatsEnum.eIntStats.INTSTAT_HIGH_DISTANCE_RUN_NO_GADGETS, lastRunSinceJump);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_MISSION_STATS,0);
        cSaveDataComponent_Stats.GetInstance().SetStat(cStatsEnum.eIntStats.INTSTAT_DISTANCE_RUN_NO_GADGETS, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME,0);

        cMissionManager.GetInstance().OnEvent(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GADGETS, 0, false);
        cMissionManager.GetInstance().ResetMissionProgress(cMissionTypes.eMissionEventTypes.MISSION_EVENT_DISTANCE_NO_GADGETS);
        m_fDistancePerRunNoGadgets = 0;
    }

    /// <summary>
    /// The audio and input managers are passed in through these methods rather than looked up in
    /// Start.
    /// </summary>
    public void RegisterAudioManager(cAudioManager audioManager)
    {
        m_AudioManager = audioManager;
    }

    public void RegisterInputManager(cInputManager inputManager)
    {
        m_InputManager = inputManager;
    }
    
    /// <summary>
    /// Flips the flag and applies it to the audio manager. When the player save component exists,
    /// it stores the inverse as the disabled setting and saves the game immediately.
    /// </summary>
    public void ToggleMusic()
    {
        m_bMusicEnabled = !m_bMusicEnabled;
        m_AudioManager.ToggleMusic(m_bMusicEnabled);
        
        if(cSaveDataComponent_Player.GetInstance())
        {
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_MUSIC_DISABLED, !m_bMusicEnabled);
            cSaveDataManager.GetInstance().SaveGame();
        }
    }

    /// <summary>
    /// Same steps for sound effects. The continue video ad also goes through this method, so the
    /// saved setting changes while the ad plays.
    /// </summary>
    public void ToggleSound()
    {
        m_bSoundEnabled = !m_bSoundEnabled;
        m_AudioManager.ToggleSound(m_bSoundEnabled);

        if (cSaveDataComponent_Player.GetInstance())
        {
            cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_SFX_DISABLED, !m_bSoundEnabled);
            cSaveDataManager.GetInstance().SaveGame();
        }
    }

    public void TryStartTutorial(bool bGameStart)
    {
        StartTutorial();
    }

    /// <summary>
    /// Starts a tutorial run directly, without the intro countdown. The tutorial manager is enabled
    /// and prepared before RestartGame so that the tutorial sections are set up. The settings,
    /// pause and top-bar pages are closed, the continue counters are cleared, and StartRun switches
    /// runner mode on.
    /// </summary>
    void StartTutorial()
    {
        cFatStoreManager.GetInstance().LevelUpStartLevel("mainLevel");

        GetInstance().m_TutorialManager.enabled = true;
        GetInstance().m_TutorialManager.PrepareTutorial();

        RestartGame();

        cEasyMenu.GetInstance().ShowInGame();

        cUIManager.GetInstance().GetPageGroupByName("settings_ui").GetPage("Settings").HidePage(true, true);
        cUIManager.GetInstance().GetPageGroupByName("pause_ui").GetPage("pause_ui_page").HidePage(true, true);
        cUIManager.GetInstance().GetPageGroupByName("TopBarHolder").GetPage("Top_Bar_Hub").HidePage(true, true);

        GetInstance().m_ContinueUsed = 0;
        GetInstance().m_PaidContinuesUsed = 0;
        GetInstance().m_bVideoContinueUsed = false;

        cCharacterPerkManager.GetInstance().SetPerkScoreMultiplier();
        cCharacterPerkManager.GetInstance().SetPerkDiamondMultiplier();

        CheckForGemCloner();

        GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.RUN_1);

        GetInstance().StartRun();

        if (GetInstance().m_CharacterController.m_CharacterSelected == cCharacterManager.eRunner.DrQuantumFinger)
        {
            GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.WHEELCHAIR_LOOP, null, true);
        }

        GetInstance().m_BoostsManager.OnRunStart();
    }

    bool CheckPagesForTransitionSound(string pageName)
    {
        if (m_PagesToDoSoundEffectOn.ContainsKey(pageName))
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Plays the transition sound for the listed pages. Start subscribes this method to both the
    /// page-show and the page-hide events.
    /// </summary>
    public void OnPageShow(string pageName)
    {
        if (CheckPagesForTransitionSound(pageName))
        {
            m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_TRANSITION, null, false);
        }
    }

    public void OnPageHide(string pageName)
    {
        if (CheckPagesForTransitionSound(pageName))
        {
            m_AudioManager.TryPlaySound(cAudioManager.eSound.UI_TRANSITION, null, false);
        }
    }

    /// <summary>
    /// Random.Range with int arguments leaves out the maximum, so min 500 and max 1000 give a whole
    /// number from 500 to 999.
    /// </summary>
    public void RandomiseMysteryBoxDistance()
    {
        int minDist = cTweakables.m_MysteryBoxMinDist;
        int maxDist = cTweakables.m_MysteryBoxMaxDist;
        m_fNextMysteryBoxPossibleIn = Random.Range(minDist, maxDist);
    }

    /// <summary>
    /// Collecting and spawning set different run waits, and StartIntroRun counts them down.
    /// </summary>
    public void MysteryBoxCollected()
    {
        m_iMysteryBoxRunCount = cTweakables.m_MysteryBoxCollectedRunWait;
    }

    public void MysteryBoxSpawned()
    {
        m_iMysteryBoxRunCount = cTweakables.m_MysteryBoxSpawnedRunWait;
    }

    public void SetMainCharacterShader()
    {
        if (GetCharacterController())
        {
            GetCharacterController().SetMainCharacterShader();
        }
    }

}
