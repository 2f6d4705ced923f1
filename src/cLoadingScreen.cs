/*
 * Drives a full-screen overlay canvas through one state machine that Update steps each frame. At
 * start it waits for the store manager to report that it is initialised, loads "MainScene"
 * asynchronously, waits for the game (and the tutorial, if requested) to be ready, and then fades
 * the loading screen away. After that, outside callers start white-flash sequences for airdrop,
 * restart, tutorial and drone. Each sequence fades in, holds and fades out, and fires its side
 * effect at the moment the screen turns fully white. The canvas and raycaster are switched on
 * while the state is not IDLE and off when a flash ends, and the object survives scene loads so
 * fades continue across the switch.
 */
using UnityEngine;
using UnityEngine.UI;

public class cLoadingScreen : MonoBehaviour 
{
    private AsyncOperation m_LoadingMainScene;
    public GameObject m_LoadingScreen;

    private CanvasGroup m_CanvasGroup;
    public GameObject m_WhiteScreen;

    /// <summary>
    /// Order matters: flash sequences advance with m_State++, so each FADE_IN value must be
    /// directly followed by its SCREEN value and then its FADE_OUT value. The zero value is also
    /// the starting state.
    /// </summary>
    public enum eFullsceenState
    {
        LOADING_STORE_INITIALISE = 0,
        LOADING,
        LOADING_FADE_OUT,
        IDLE,
        AIRDROP_FLASH_FADE_IN,
        AIRDROP_FLASH_SCREEN,
        AIRDROP_FLASH_FADE_OUT,
        RESTART_FLASH_FADE_IN,
        RESTART_FLASH_SCREEN,
        RESTART_FLASH_FADE_OUT,
        TUTORIAL_FLASH_FADE_IN,
        TUTORIAL_FLASH_SCREEN,
        TUTORIAL_FLASH_FADE_OUT,
        DRONE_FLASH_FADE_IN,
        DRONE_FLASH_SCREEN,
        DRONEL_FLASH_FADE_OUT,
    };
    /// <summary>
    /// Never assigned before the first Update, so it starts at its default value of
    /// LOADING_STORE_INITIALISE.
    /// </summary>
    private eFullsceenState m_State;

    public Image          m_BackgroundImage;
    public bool           m_UseFancyTransition;
    public Image.FillMethod m_FillMethod;
    /// <summary>
    /// Stored as an int because Image.fillOrigin takes an int whose meaning depends on the fill
    /// method.
    /// </summary>
    public int            m_FillOrigin = (int)Image.OriginRadial360.Top;
    public bool           m_Clockwise = true;
    
    /// <summary>
    /// Fill amount removed per second during the fancy fade. At 3, a full fill of 1 empties in
    /// about a third of a second.
    /// </summary>
    public float          m_FillSpeed = 3.0f;
    /// <summary>
    /// Time still left on a fully white screen. It is set when a FADE_IN completes and then counted
    /// down by frame time.
    /// </summary>
    public float          m_fWhiteScreenTimer;
    /// <summary>
    /// Seconds the loading screen stays fully visible after loading completes, before the fade
    /// begins. A value of zero or less skips the wait.
    /// </summary>
    public float          m_DelayBeforeFadeOut = 1.0f;
    private float         m_DelayTimer;

    private GraphicRaycaster m_GraphicRaycaster;
    private Canvas        m_Canvas;
    /// <summary>
    /// Makes sure TryStartTutorial(true) is requested only once while the state stays in LOADING.
    /// </summary>
    private bool          m_bTutorialTriggerOnStart;

    /// <summary>
    /// Each starter only sets the state. The next Update enables the canvas and raises alpha from
    /// whatever value it has now, and calling a starter during another sequence replaces that
    /// sequence.
    /// </summary>
    public void StartFullScreenTransitionToWhiteForAirdrop()
    {
        m_State = eFullsceenState.AIRDROP_FLASH_FADE_IN;
    }

    public void StartFullScreenStrasitonOnQuit()
    {
        m_State = eFullsceenState.RESTART_FLASH_FADE_IN;
    }

    public void StartFullScreenTransitionOnTutorialStart()
    {
        m_State = eFullsceenState.TUTORIAL_FLASH_FADE_IN;
    }


    public void StartFullScreenTransitionDrone()
    {
        m_State = eFullsceenState.DRONE_FLASH_FADE_IN;
    }

    /// <summary>
    /// IDLE is set only when the initial fade out finishes or when a flash fade out finishes.
    /// </summary>
    public bool IsIdle()
    {
        return m_State == eFullsceenState.IDLE;
    }

    void Awake()
    {
        m_CanvasGroup = GetComponent<CanvasGroup>();
        m_Canvas = GetComponent<Canvas>();
        m_GraphicRaycaster = GetComponent<GraphicRaycaster>();

        // Starts fully opaque so the overlay hides the scene until the first fade.
        m_CanvasGroup.alpha = 1;
    }

    void Start()
    {
        Setup();
        // Keeps the overlay alive when MainScene replaces the current scene, so the LOADING state
        // can go on watching the async operation.
        DontDestroyOnLoad(gameObject);
    }

    void OnAwake()
    {
        Setup();
    }

    private void Setup()
    {
        // With the fancy transition, the background image is wiped away through its fill amount
        // instead of fading the whole canvas group. The fill starts full so the wipe begins from a
        // covered screen.
        if (m_BackgroundImage != null && m_UseFancyTransition)
        {
            m_BackgroundImage.type = Image.Type.Filled;
            m_BackgroundImage.fillMethod = m_FillMethod;
            m_BackgroundImage.fillOrigin = m_FillOrigin;
            m_BackgroundImage.fillClockwise = m_Clockwise;
            m_BackgroundImage.fillAmount = 1.0f;
        }
    }

    void Update()
    {
        if (m_State != eFullsceenState.IDLE)
        {
            // Called on every non-idle frame, but EnableComponents writes only when the value
            // changes.
            EnableComponents(true);

            if (m_State == eFullsceenState.LOADING_STORE_INITIALISE)
            {
                //
                // Start Loading Main Scene as soon as store is initialised
                //
                if ((ElneRex.cFatStoreManager.GetInstance() != null) && ElneRex.cFatStoreManager.GetInstance().HasSoomlaBeenInitialised())
                {
                    // The async operation is kept because later states poll isDone and progress on
                    // it.
                    m_LoadingMainScene = Application.LoadLevelAsync("MainScene");
                    m_State = eFullsceenState.LOADING;
                }
            }
            else if (m_State == eFullsceenState.LOADING)
            {
                //
                // Wait for main scene to finish loading
                //
                if (m_LoadingMainScene.isDone && cGameManager.GetInstance() && cGameManager.GetInstance().IsGameLoaded())
                {
                    // On the first frame that gets here, the tutorial is requested. Later frames
                    // wait until the tutorial manager exists, is enabled and reports itself
                    // enabled, and only then does the fade start.
                    if (cGameManager.GetInstance().m_bShowTutorialOnGameStart)
                    {
                        // We have to show the tutorial scene too but we have to do it not as a gamemanager state but
                        // as an additional scene that we add since tutorial objects aren't part of the main scene.
                        // If we are at this stage it means main scene has finish loading and the tutorial scene
                        // is still loading right now so we have to wait till tutorial is loaded too.
                        if (m_bTutorialTriggerOnStart == false)
                        {
                            cGameManager.GetInstance().TryStartTutorial(true);
                            m_bTutorialTriggerOnStart = true;
                        }
                        else if (cGameManager.GetInstance().m_TutorialManager && cGameManager.GetInstance().m_TutorialManager.enabled &&
                                 cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled)
                        {
                            // Tutorial scene finished loading, looks like everything finished loading so we can do our first fade in of the scene
                            cGameManager.GetInstance().m_CameraManager.GameStarted();
                            m_DelayTimer = 0.0f;
                            m_State = eFullsceenState.LOADING_FADE_OUT;

                            // Cleanup all unused resources
                            Resources.UnloadUnusedAssets();
                            System.GC.Collect();
                        }
                    }
                    else
                    {
                        // Everything finished loading so we can do our first fade in of the scene
                        cGameManager.GetInstance().m_CameraManager.GameStarted();
                        m_DelayTimer = 0.0f;
                        m_State = eFullsceenState.LOADING_FADE_OUT;
                        // In the non-tutorial path, HUB is shown before the fade so it is already
                        // beneath the overlay as it clears.
                        cUIManager.GetInstance().ShowPage("HUB");

                        // Cleanup all unused resources
                        Resources.UnloadUnusedAssets();
                        System.GC.Collect();
                    }
                }
            }
            else if (m_State == eFullsceenState.LOADING_FADE_OUT)
            {
                //
                // Fade out
                //
                bool fadeOut = false;

                // A delay timer is reset to zero on entry to this state, so the wait runs fresh
                // after each load.
                if (m_DelayBeforeFadeOut > 0.0f)
                {
                    m_DelayTimer += Time.deltaTime;
                    if (m_DelayTimer < m_DelayBeforeFadeOut)
                    {
                        if (cGameInit.m_Instance)
                        {
                            cGameInit.m_Instance.m_fFadeOutDelayProgress = 4 * (m_DelayTimer / m_DelayBeforeFadeOut);
                        }
                      

                        // Returning here skips the fade for this frame, so nothing starts to clear
                        // until the delay has elapsed.
                        return;
                    }
                }

                // Example without the fancy transition: alpha falls by 2 per second, so it goes
                // from 1 to 0 in about half a second.
                if (m_UseFancyTransition && m_BackgroundImage != null)
                {
                    if (m_BackgroundImage.fillAmount <= 0.0f)
                    {
                        fadeOut = true;
                    }
                    else
                    {
                        m_BackgroundImage.fillAmount = Mathf.Max(0.0f, m_BackgroundImage.fillAmount - (Time.deltaTime * m_FillSpeed));
                    }
                }
                else
                {
                    if (m_CanvasGroup.alpha <= 0.0f)
                    {
                        fadeOut = true;
                    }
                    else
                    {
                        m_CanvasGroup.alpha = Mathf.Max(0.0f, m_CanvasGroup.alpha - (Time.deltaTime * 2.0f));
                    }
                }

                // fadeOut is set only on a frame after the value has already reached zero, so the
                // fully cleared frame is drawn before teardown.
                if (fadeOut)
                {
                    if (cGameInit.m_Instance)
                    {
                        cGameInit.m_Instance.enabled = false;
                    }
                    m_State = eFullsceenState.IDLE;
                    m_LoadingScreen.SetActive(false);

                    // The loading screen object is destroyed and the reference cleared. Later
                    // flashes use m_WhiteScreen and the canvas group instead.
                    Destroy(m_LoadingScreen);
                    m_LoadingScreen = null;

                    // Flag to notify game started
                    cGameManager.GetInstance().GetAnimationController().TriggerGameStarted();
                    
                    // In the case of the tutorial we are not showing the main menu
                    if (cGameManager.GetInstance().m_bShowTutorialOnGameStart == false && cUIManager.GetInstance().IsPageVisible("HUB") == false)
                    {
                        // Shows HUB only when no tutorial was requested and HUB is not already up,
                        // so a page shown earlier is not shown twice.
                        cUIManager.GetInstance().ShowPage("HUB");
                    }
                }
            }
            else if ((m_State == eFullsceenState.AIRDROP_FLASH_FADE_IN) || (m_State == eFullsceenState.RESTART_FLASH_FADE_IN) || (m_State == eFullsceenState.TUTORIAL_FLASH_FADE_IN) || (m_State == eFullsceenState.DRONE_FLASH_FADE_IN))
            {
                //
                // Fade in flash screen
                //
                m_CanvasGroup.alpha = Mathf.Min(1.0f, m_CanvasGroup.alpha + (Time.deltaTime * 8.0f));

                // Alpha rises by 8 per second, so from 0 it takes about 0.125 s. Mathf.Min clamps
                // it to exactly 1, which lets this equality test succeed.
                if (m_CanvasGroup.alpha == 1.0f)
                {
                    //
                    // Fade done, now count the screen flash
                    //
                    m_State++;

                    // After the increment the state is the matching SCREEN value. Each case sets
                    // its hold time and fires its action while the screen is white, so the scene
                    // change is hidden.
                    if (m_State == eFullsceenState.DRONE_FLASH_SCREEN)
                    {
                        m_fWhiteScreenTimer = 0.15f;
                    }
                    else if (m_State == eFullsceenState.AIRDROP_FLASH_SCREEN)
                    {
                        m_fWhiteScreenTimer = cTweakables.m_fAirdropScreenFlashTime;

                        cGameManager.GetInstance().StartAirDrop();
                    }
                    else if (m_State == eFullsceenState.RESTART_FLASH_SCREEN)
                    {
                        m_fWhiteScreenTimer = 0.15f;

                        cEasyMenu.GetInstance().ButtonQuitPressed();
                    }
                    else if (m_State == eFullsceenState.TUTORIAL_FLASH_SCREEN)
                    {
                        m_fWhiteScreenTimer = 0.15f;

                        cGameManager.GetInstance().TryStartTutorial(false);
                    }
                }
            }
            else if ((m_State == eFullsceenState.AIRDROP_FLASH_SCREEN) || (m_State == eFullsceenState.DRONE_FLASH_SCREEN))
            {
                //
                // Screen full white, start update timer
                //
                m_fWhiteScreenTimer = Mathf.Max(0.0f, m_fWhiteScreenTimer - Time.deltaTime);

                // Mathf.Max clamps the timer to exactly zero, so this comparison ends the hold.
                // Airdrop and drone then move straight on to their fade out.
                if (m_fWhiteScreenTimer == 0.0f)
                {
                    m_State++;
                }
            }
            else if ((m_State == eFullsceenState.RESTART_FLASH_SCREEN) || (m_State == eFullsceenState.TUTORIAL_FLASH_SCREEN))
            {
                //
                // Screen full white, wait till necessary stuff is processed
                //
                m_fWhiteScreenTimer = Mathf.Max(0.0f, m_fWhiteScreenTimer - Time.deltaTime);

                // Restart and tutorial holds also wait on loading, so the white screen can stay up
                // longer than the timer.
                if (cGameInit.m_Instance)
                {
                    cGameInit.m_Instance.m_fMainSceneLoadingProgress = m_LoadingMainScene.progress * 16;
                }

                //
                // As long as main scene is loaded and game is loaded and timer finished continue with next
                // state which will finish the sequence
                //
                if ((m_LoadingMainScene.isDone && cGameManager.GetInstance().IsGameLoaded() && (m_fWhiteScreenTimer == 0.0f)) && !cUIManager.GetInstance().IsWaitingForPages())
                {
                    // Moves on only when all of these hold: the hold time has run out, the main
                    // scene load is done, the game reports it is loaded and the UI is not waiting
                    // for pages.
                    m_State++;
                }
            }
            else if ((m_State == eFullsceenState.AIRDROP_FLASH_FADE_OUT) || (m_State == eFullsceenState.RESTART_FLASH_FADE_OUT) || (m_State == eFullsceenState.TUTORIAL_FLASH_FADE_OUT) || (m_State == eFullsceenState.DRONEL_FLASH_FADE_OUT))
            {
                //
                // Fade out
                //
                m_CanvasGroup.alpha = Mathf.Max(0.0f, m_CanvasGroup.alpha - (Time.deltaTime * 8.0f));

                // Alpha falls by 8 per second, and the clamp to exactly zero ends the sequence.
                // The white screen is hidden and the canvas and raycaster are disabled.
                if (m_CanvasGroup.alpha == 0.0f)
                {
                    m_State = eFullsceenState.IDLE;
                    m_WhiteScreen.SetActive(false);
                    EnableComponents(false);
                }
            }
        }
    }

    /// <summary>
    /// The raycaster is toggled together with the canvas and only when the canvas state differs, so
    /// repeated calls each frame cost nothing.
    /// </summary>
    private void EnableComponents(bool state)
    {
        if (m_Canvas.enabled != state)
        {
            m_Canvas.enabled = state;
            m_GraphicRaycaster.enabled = state;
        }
    }
}
