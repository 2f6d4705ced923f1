/*
 * Keeps one persistent menu controller that records which menu page is current, fades pages in and
 * out when that changes, and runs the short sequence of boost and purchase buttons at the start of
 * each run. Button handlers call into cGameManager, cUIManager and the store manager, then move
 * pages through ShowInGame or ShowHUB, which both go through SwitchPage. Each frame, Update
 * switches to the restart page when the runner dies on the in-game page, steps the run-start state
 * machine that StartRun arms, and starts a deferred run once the character is ready after
 * StoreButtonPlayPressed. In-game buttons and progress bars are added through RegisterButton and
 * RegisterProgressBar, and the show, hide and update calls quietly skip any type that was never
 * registered.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class cEasyMenu : MonoBehaviour
{
    /// <summary>
    /// Page identities that SwitchPage matches against each cEasyMenuPage.m_PageType; in this file
    /// PAGE_NONE is only the starting value of m_PreviousPage.
    /// </summary>
    public enum ePage
    {
        PAGE_NONE,
        PAGE_HUB,
        PAGE_INGAME,
        PAGE_RESTART,
        PAGE_CHANGE_CHARACTER,
        PAGE_SETTINGS,
        PAGE_IAP,
        PAGE_PAUSE
    };

    /// <summary>
    /// Steps of ProcessRunStart, which moves START_RUN to SHOW_BUTTONS to IDLE_BUTTONS to
    /// HIDE_BUTTONS to DONE, advancing at most one step per frame.
    /// </summary>
    public enum eStartRun
    {
        NOT_STARTED,
        START_RUN,
        SHOW_BUTTONS,
        IDLE_BUTTONS,
        HIDE_BUTTONS,
        DONE
    };


    #region Variables
    /// <summary>
    /// Starts at DONE, so Update skips ProcessRunStart until StartRun arms it.
    /// </summary>
    public eStartRun m_StartRunOrder = eStartRun.DONE;

    public List<cEasyMenuPage> m_EasyMenuPages = new List<cEasyMenuPage>();
    public GameObject m_TopBar = null;

    /// <summary>
    /// Starts as HUB, so a first SwitchPage(PAGE_HUB) returns at once and fades nothing.
    /// </summary>
    private ePage m_CurrentPage = ePage.PAGE_HUB;
    private ePage m_PreviousPage = ePage.PAGE_NONE;

    /// <summary>
    /// Keyed by button type, so each type holds one button; Dictionary.Add in RegisterButton throws
    /// on a second button of the same type.
    /// </summary>
    public Dictionary<cButton.eButton, cIngameButton> m_IngameButtons = new Dictionary<cButton.eButton, cIngameButton>();
    public Dictionary<cIngameProgressBar.eProgressBar, cIngameProgressBar> m_IngameProgressBars = new Dictionary<cIngameProgressBar.eProgressBar, cIngameProgressBar>();

    private bool m_StartWhenCharacterReady = false;
    /// <summary>
    /// StoreButtonPlayPressed sets both flags, and the first Update pass only clears this one, so
    /// the readiness check runs one frame later at the earliest.
    /// </summary>
    private bool m_OneUpdateLoopBool = false;

    /// <summary>
    /// Counts up to 0.1 s during START_RUN, then is reused as a countdown from
    /// cTweakables.m_fAirDropButtonTime during IDLE_BUTTONS.
    /// </summary>
    private float m_fButtonsTimer = 0.0f;
    #endregion

    #region Instance
    private static cEasyMenu m_Instance = null;

    /// <summary>
    /// The first instance is kept across scene loads; any later copy destroys its whole GameObject
    /// immediately, so GetInstance keeps returning the first.
    /// </summary>
    private void Awake()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }
    #endregion

    #region Updates
    void Update()
    {
        if (cGameManager.GetInstance() != null)
        {
            // This fires only once per death because the page changes to PAGE_RESTART, and that
            // change happens only if m_EasyMenuPages has an entry of that type.
            if (!cGameManager.GetInstance().IsRunnerAlive() && !cGameManager.GetInstance().IsRunnerMode() && m_CurrentPage == ePage.PAGE_INGAME)
            {
                SwitchPage(ePage.PAGE_RESTART);
                cUIManager.GetInstance().TryShowPage("GameOver");
                ElneRex.cFatStoreManager.GetInstance().LevelUpPauseLevel("mainLevel");
            }

            if (m_StartRunOrder != eStartRun.DONE)
            {
                ProcessRunStart();
            }


            // A deferred start: it keeps polling every frame until the character controller
            // reports ready, then starts the intro run and shows the in-game page.
            if (m_StartWhenCharacterReady)
            {
                if (!m_OneUpdateLoopBool)
                {
                    //check if character is ready to start the game
                    if (cGameManager.GetInstance().GetCharacterController().IsCharacterReady())
                    {
                        cGameManager.GetInstance().StartIntroRun();

                        cUIPageGroup l_TargetGroup = cUIManager.GetInstance().GetPageGroupByName("StorePages");
                        if (l_TargetGroup != null)
                        {
                            cUIManager.GetInstance().HideGroup(l_TargetGroup);
                        }

                        ShowInGame();

                        m_StartWhenCharacterReady = false;
                    }
                }
                else
                {
                    m_OneUpdateLoopBool = false;
                }
            }
        }
    }

    /// <summary>
    /// An air-drop start or an enabled tutorial skips straight to HIDE_BUTTONS, so no purchase
    /// buttons appear and only the use-drone button can show.
    /// </summary>
    public void StartRun()
    {
        if (cGameManager.GetInstance().m_bStartInAirDrop || cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled)
        {
            m_StartRunOrder = eStartRun.HIDE_BUTTONS;
        }
        else
        {
            m_StartRunOrder = eStartRun.START_RUN;
            m_fButtonsTimer = 0;
        }
    }

    /// <summary>
    /// When no drones are left it does nothing, and it does not hide a button that is already
    /// showing.
    /// </summary>
    public void ShowUseDroneIngameButton()
    {
        int l_iDronesLeft = cGameManager.GetInstance().m_DroneUsesLeftForRun;
        if (l_iDronesLeft > 0)
        {
            ShowButton(cButton.eButton.INGAME_USE_DRONE, l_iDronesLeft);
        }
    }

    private void ProcessRunStart()
    {
        // While paused no step advances and neither countdown moves.
        if (cGameManager.GetInstance().IsGamePaused()) { return; }

        switch (m_StartRunOrder)
        {
            case eStartRun.START_RUN:
                {
                    // The timer must go above 0.1 s; at 60 fps, with about 0.0167 s per frame,
                    // that takes six or seven frames.
                    m_fButtonsTimer += Time.deltaTime;
                    if (m_fButtonsTimer > 0.1f)
                    {
                        m_StartRunOrder = eStartRun.SHOW_BUTTONS;
                    }
                }
                break;
            case eStartRun.SHOW_BUTTONS:
                {
                    m_fButtonsTimer = cTweakables.m_fAirDropButtonTime;

                    int l_iAirDropItemBalance = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("Boost_AirDrop");
                    int l_iMultiplierItemBalance = ElneRex.cFatStoreManager.GetInstance().GetItemBalance("5X_Multiplier");
                    int l_iDronesLeft = cGameManager.GetInstance().m_DroneUsesLeftForRun;

                    // Shown either when owned, with the count, or when none are owned but the item
                    // is affordable, with 0; a negative balance shows nothing.
                    if (l_iAirDropItemBalance == 0)
                    {
                        if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem((Soomla.Store.VirtualGood)Soomla.Store.StoreInfo.GetItemByItemId("Boost_AirDrop")))
                        {
                            ShowButton(cButton.eButton.INGAME_AIRDROP, l_iAirDropItemBalance);
                        }
                    }
                    else if (l_iAirDropItemBalance > 0)
                    {
                        ShowButton(cButton.eButton.INGAME_AIRDROP, l_iAirDropItemBalance);
                    }

                    if (l_iMultiplierItemBalance == 0)
                    {
                        if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem((Soomla.Store.VirtualGood)Soomla.Store.StoreInfo.GetItemByItemId("5X_Multiplier")))
                        {
                            ShowButton(cButton.eButton.INGAME_PLUS_5_MULTIPLIER, l_iMultiplierItemBalance);
                        }
                    }
                    // This is a separate if, but it cannot match in the same pass as the == 0
                    // branch, so ShowButton runs at most once for the multiplier.
                    if (l_iMultiplierItemBalance > 0)
                    {
                        ShowButton(cButton.eButton.INGAME_PLUS_5_MULTIPLIER, l_iMultiplierItemBalance);
                    }

                    // Depends only on affordability, and the label shows drone uses left for the
                    // run rather than a store balance.
                    if (ElneRex.cFatStoreManager.GetInstance().CanAffordItem((Soomla.Store.VirtualGood)Soomla.Store.StoreInfo.GetItemByItemId("Standard_Drone")))
                    {
                        ShowButton(cButton.eButton.INGAME_BUY_DRONE, l_iDronesLeft);
                    }

                    m_StartRunOrder = eStartRun.IDLE_BUTTONS;
                }
                break;
            case eStartRun.IDLE_BUTTONS:
                {
                    // The countdown only runs in runner mode; otherwise the buttons stay up
                    // indefinitely. Setting m_bStartInAirDrop ends the wait early.
                    if (cGameManager.GetInstance().IsRunnerMode())
                    {
                        m_fButtonsTimer -= Time.deltaTime;
                        if (m_fButtonsTimer < 0.0f || cGameManager.GetInstance().m_bStartInAirDrop)
                        {
                            m_StartRunOrder = eStartRun.HIDE_BUTTONS;
                        }
                    }
                }
                break;
            case eStartRun.HIDE_BUTTONS:
                {
                    // Hides all three purchase buttons whether or not they were shown, since
                    // hiding an unregistered or hidden type is harmless here.
                    HideButton(cButton.eButton.INGAME_AIRDROP);
                    HideButton(cButton.eButton.INGAME_PLUS_5_MULTIPLIER);
                    HideButton(cButton.eButton.INGAME_BUY_DRONE);
                    ShowUseDroneIngameButton();
                    m_StartRunOrder = eStartRun.DONE;
                }
                break;
        }
    }

    #endregion

    #region Global Event Handling

    public static cEasyMenu GetInstance()
    {
        return m_Instance;
    }

    #endregion

    #region Buttons Click

    /// <summary>
    /// Ignored unless both managers exist, the UI is loaded, the loading screen is idle and the HUB
    /// page is visible. ShowInGame then moves from HUB to INGAME, which hides the top bar.
    /// </summary>
    public void ButtonPlayPressed()
    {
        if (cGameManager.GetInstance() != null && cUIManager.GetInstance() && cUIManager.GetInstance().m_bLoaded && cGameManager.GetInstance().GetLoadingScreen().IsIdle() && cUIManager.GetInstance().IsPageVisible("HUB"))
        {
            if (cSaveDataComponent_Player.GetInstance().GetSaveData().CanShowSocialButton())
            {
                cSaveDataComponent_Player.GetInstance().GetSaveData().ResetSocialButtonRunCounter();
            }
            
            cGameManager.GetInstance().StartIntroRun();

            ElneRex.cFatStoreManager.GetInstance().LevelUpStartLevel("mainLevel");

            StartRun();
            ShowInGame();

            cUIManager.GetInstance().ForceHidePageGroup("HUB");
        }
    }

    public void ButtonResultsRestartPressed()
    {
        if (cGameManager.GetInstance() != null)
        {
            cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.BASE_KLAXON_ALARM);
            // The tutorial flag is cleared before StartRun reads it, so the restart takes the
            // START_RUN path unless m_bStartInAirDrop is still set.
            cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled = false;
            cGameManager.GetInstance().m_bShowTutorialOnGameStart = false;
            cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement = false;

            cGameManager.GetInstance().StartIntroRun();

            ElneRex.cFatStoreManager.GetInstance().LevelUpStartLevel("mainLevel");

            cUIManager.GetInstance().HideAllActiveGroups();
            // Coming from the restart page, SwitchPage does not hide the top bar, because only a
            // HUB-to-INGAME switch does.
            ShowInGame();
            StartRun();

            cGameManager.GetInstance().ShowRetryAd();

            cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(true);

            cGameManager.GetInstance().SetMainCharacterShader();
        }
    }

    public void StoreButtonPlayPressed()
    {
        m_StartWhenCharacterReady = true;
        m_OneUpdateLoopBool = true;
    }

    /// <summary>
    /// Returns to the hub without starting a run; ShowHUB, through SwitchPage, shows the top bar
    /// again.
    /// </summary>
    public void ButtonRestartPressed()
    {
        cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.BASE_KLAXON_ALARM);
        cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled = false;
        cGameManager.GetInstance().m_bShowTutorialOnGameStart = false;
        cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement = false;

        cUIManager.GetInstance().HideAllActiveGroups();
        ShowHUB();

        cGameManager.GetInstance().m_AudioManager.PlayMusic(cAudioManager.eMusic.MENU);
        cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(true);
    }

    public void ButtonContinuePressed()
    {
        cGameManager.GetInstance().m_InputManager.ResetInput();

        ShowInGame();
        ElneRex.cFatStoreManager.GetInstance().LevelUpStartLevel("mainLevel");

        cGameManager.GetInstance().ContinueGame(cGameManager.eContinueStage.BEGIN);

        cGameManager.GetInstance().m_AudioManager.TryPlaySound(cAudioManager.eSound.RESURRECTION, null, true);
    }

    /// <summary>
    /// Shows the in-game page through cUIManager only, so m_CurrentPage is not changed here.
    /// </summary>
    public void ButtonResumePressed()
    {
        cGameManager.GetInstance().m_bGamePausedByPlayer = false;
        cGameManager.GetInstance().m_InputManager.ResetInput();

        cGameManager.GetInstance().m_StartCounter.StartCounter(true, false);

        ElneRex.cFatStoreManager.GetInstance().LevelUpStartLevel("mainLevel");

        cUIManager.GetInstance().TryShowPage("InGame", true);

        cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(true);
    }



    /// <summary>
    /// Leaves for the hub through cUIManager directly rather than ShowHUB, so m_CurrentPage and the
    /// top bar are left as they were.
    /// </summary>
    public void ButtonQuitPressed()
    {
        cGameManager.GetInstance().m_AudioManager.StopSound(cAudioManager.eSound.BASE_KLAXON_ALARM);
        cGameManager.GetInstance().m_TutorialManager.m_bTutorialEnabled = false;
        cGameManager.GetInstance().m_bShowTutorialOnGameStart = false;
        cGameManager.GetInstance().m_TutorialManager.m_bTutorialSectionPlacement = false;
        cGameManager.GetInstance().m_InputManager.ResetInput();
        cUIManager.GetInstance().HidePage("pause_ui_page");
        cUIManager.GetInstance().TryShowPage("HUB", true);

        // The pause is cleared before RestartGame runs.
        cGameManager.GetInstance().SetPause(false);

        cGameManager.GetInstance().RestartGame();

        cGameManager.GetInstance().GetAnimationController().TriggerGameStarted(false);
        cGameManager.GetInstance().m_AudioManager.ToggleInGameSounds(true);
    }

    public void ButtonAirDropPressed()
    {
        cGameManager.GetInstance().StartFullScreenTransitionToWhiteForAirdrop();
    }

    #endregion

    #region Page Switch
    public void ShowHUB()
    {
        cUIManager.GetInstance().TryShowPage("HUB");
        SwitchPage(ePage.PAGE_HUB);
    }

    public void ShowInGame()
    {
        SwitchPage(ePage.PAGE_INGAME);
        cUIManager.GetInstance().TryShowPage("InGame");
        // Hides the "3D UI" layer from the UI camera; nothing in this class shows it again.
        cUIManager.GetInstance().UICameraHideLayer("3D UI");
    }

    /// <summary>
    /// Only fades menu objects through SwitchPage; no cUIManager page is shown.
    /// </summary>
    public void ShowCharacterSelect()
    {
        SwitchPage(ePage.PAGE_CHANGE_CHARACTER);
    }

    public void ShowSettings()
    {
        SwitchPage(ePage.PAGE_SETTINGS);
    }

    /// <summary>
    /// Fades in the target page and fades out the current page, which is the page being left. Does
    /// nothing if pageType is already current or has no entry in m_EasyMenuPages.
    /// </summary>
    public void SwitchPage(ePage pageType)
    {
        if (pageType == m_CurrentPage) { return; }

        foreach (cEasyMenuPage lpPage in m_EasyMenuPages)
        {
            if (lpPage.m_PageType == pageType)
            {
                if (lpPage.m_PageObject != null)
                {
                    lpPage.m_PageObject.FadeObject(true);
                }

                // The outgoing page is found by m_CurrentPage, so this search must run before
                // m_CurrentPage is overwritten below.
                foreach (cEasyMenuPage lpOldPage in m_EasyMenuPages)
                {
                    if (lpOldPage.m_PageType == m_CurrentPage)
                    {
                        if (lpOldPage.m_PageObject != null)
                        {
                            lpOldPage.m_PageObject.FadeObject(false);
                        }
                        break;
                    }
                }

                m_PreviousPage = m_CurrentPage;

                m_CurrentPage = pageType;

                // The top bar is hidden only on a HUB-to-INGAME switch; for example, RESTART to
                // INGAME leaves it as it was.
                if(m_PreviousPage == ePage.PAGE_HUB && m_CurrentPage == ePage.PAGE_INGAME)
                {
                    HideTopBar();
                }
                if(m_CurrentPage == ePage.PAGE_HUB)
                {
                    ShowTopBar();
                }

                // Only the first entry matching pageType is used.
                break;
            }
        }
    }

    public void ShowTopBar()
    {
        if(m_TopBar != null)
        {
            m_TopBar.SetActive(true);
        }
    }
    public void HideTopBar()
    {        
        if (m_TopBar != null)
        {
            m_TopBar.SetActive(false);
        }
    }
    #endregion

    #region Buttons Logic
    /// <summary>
    /// A duplicate type makes Dictionary.Add throw before ResetButton runs; a new button is reset
    /// as soon as it is registered.
    /// </summary>
    public void RegisterButton(cIngameButton button)
    {
        m_IngameButtons.Add(button.m_Type, button);
        button.ResetButton();
    }

    /// <summary>
    /// A null value leaves the button's text unchanged; an unregistered type is a no-op.
    /// </summary>
    public void ShowButton(cButton.eButton button, int? value = null)
    {
        cIngameButton ingameButton = null;
        if (m_IngameButtons.TryGetValue(button, out ingameButton))
        {
            ingameButton.ShowButton();
            if (value != null)
            {
                ingameButton.UpdateText_Value(value.Value);
            }
        }
    }

    public void HideButton(cButton.eButton button, int? value = null)
    {
        cIngameButton ingameButton = null;
        if (m_IngameButtons.TryGetValue(button, out ingameButton))
        {
            ingameButton.HideButton();
            if (value != null)
            {
                ingameButton.UpdateText_Value(value.Value);
            }
        }
    }

    public void UpdatedText_Value(cButton.eButton button, int value)
    {
        cIngameButton ingameButton = null;
        if (m_IngameButtons.TryGetValue(button, out ingameButton))
        {
            ingameButton.UpdateText_Value(value);
        }
    }

    /// <summary>
    /// Walks enum values 0 to 24 by integer value, so a registered button whose type value is
    /// outside that range is not reset.
    /// </summary>
    public void ResetGame()
    {
        for (cButton.eButton button = 0; (int)button < 25; ++button)
        {
            if (m_IngameButtons.ContainsKey(button))
            {
                m_IngameButtons[button].ResetButton();
            }
        }
    }

    #endregion

    #region Progress Bars

    /// <summary>
    /// A duplicate type throws from Dictionary.Add; each new bar starts disabled.
    /// </summary>
    public void RegisterProgressBar(cIngameProgressBar bar)
    {
        m_IngameProgressBars.Add(bar.m_Type, bar);
        bar.DisableBar();
    }

    public void ShowBar(cIngameProgressBar.eProgressBar bar)
    {
        cIngameProgressBar ingameProgressBar = null;
        if (m_IngameProgressBars.TryGetValue(bar, out ingameProgressBar))
        {
            ingameProgressBar.ShowBar();
        }
    }

    public void HideBar(cIngameProgressBar.eProgressBar bar)
    {
        cIngameProgressBar ingameProgressBar = null;
        if (m_IngameProgressBars.TryGetValue(bar, out ingameProgressBar))
        {
            ingameProgressBar.HideBar();
        }
    }

    public void UpdateBar(cIngameProgressBar.eProgressBar bar, float value)
    {
        cIngameProgressBar ingameProgressBar = null;
        if (m_IngameProgressBars.TryGetValue(bar, out ingameProgressBar))
        {
            ingameProgressBar.UpdateBar(value);
        }
    }
    #endregion
}
