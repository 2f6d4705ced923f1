using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Runs the tutorial run. cGameManager adds it to its own object; it stays disabled until the
/// tutorial starts (StartTutorial enables it and calls PrepareTutorial). The tutorial places its own
/// sections in the base, in the order of m_Sections, with the sets the set manager holds for
/// tutorial sections. At each step's run distance the game pauses in WAIT_FOR_INPUT with the
/// step's hint page shown; the input manager (or the drone button) sets RUNNING again when the
/// awaited input comes, and ignores any other. Leaving the base completes the tutorial: the
/// "played tutorial" setting is set and saved, and the run goes on as a normal run.
/// </summary>
public class cTutorialManager : MonoBehaviour
{
    public enum eStage
    {
        NOT_ACTIVE,
        RUNNING,
        WAIT_FOR_INPUT,
        COMPLETE
    }

    public enum eInput
    {
        TAP,
        SWIPE_LEFT,
        SWIPE_RIGHT,
        SWIPE_UP,
        SWIPE_DOWN,
        ACTIVATE_DRONE
    }

    /// <summary>
    /// A pause of the tutorial run: at the run distance the game waits for the input.
    /// </summary>
    [Serializable]
    public class cTutorialStep
    {
        public float m_fDistance;
        public eInput m_Input;
        // Hint page shown while waiting; empty shows none.
        public string m_PageName;

        public cTutorialStep(float distance, eInput input, string pageName)
        {
            m_fDistance = distance;
            m_Input = input;
            m_PageName = pageName;
        }
    }

    /// <summary>
    /// A section the tutorial places, by its number and type.
    /// </summary>
    [Serializable]
    public class cTutorialSection
    {
        public int m_SectionNumber;
        public cSection.eSectionType m_Type;

        public cTutorialSection(int sectionNumber, cSection.eSectionType type)
        {
            m_SectionNumber = sectionNumber;
            m_Type = type;
        }
    }

    #region Variables
    public eStage m_Stage = eStage.NOT_ACTIVE;
    public eInput m_WaitForInput = eInput.TAP;

    public bool m_bTutorialEnabled = false;
    /// <summary>
    /// While set, the sections and their sets come from the tutorial.
    /// </summary>
    public bool m_bTutorialSectionPlacement = false;
    /// <summary>
    /// While set, only the tutorial's input handling runs (until the base exit unlocks it).
    /// </summary>
    public bool m_bInputLocked = false;

    // The base sections placed by the tutorial, in order, ending with the base exit (18).
    public List<cTutorialSection> m_Sections = new List<cTutorialSection>()
    {
        new cTutorialSection(17, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(17, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(17, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(6, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(7, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(17, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(8, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(17, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(6, cSection.eSectionType.TYPE_STRAIGHT),
        new cTutorialSection(18, cSection.eSectionType.TYPE_STRAIGHT)
    };

    // The pauses of the tutorial run, by increasing distance (metres). The tap (shoot) comes in
    // the base's shooting section (6), where the runner can't jump; the jump after it.
    public List<cTutorialStep> m_Steps = new List<cTutorialStep>()
    {
        new cTutorialStep(60.0f, eInput.SWIPE_LEFT, "Tutorial_SwipeLeft"),
        new cTutorialStep(110.0f, eInput.SWIPE_RIGHT, "Tutorial_SwipeRight"),
        new cTutorialStep(160.0f, eInput.TAP, "Tutorial_Tap"),
        new cTutorialStep(210.0f, eInput.SWIPE_DOWN, "Tutorial_SwipeDown"),
        new cTutorialStep(260.0f, eInput.SWIPE_UP, "Tutorial_SwipeUp"),
        new cTutorialStep(310.0f, eInput.ACTIVATE_DRONE, "Tutorial_Drone")
    };

    private int m_iNextSection = 0;
    private int m_iNextStep = 0;
    private bool m_bSloMoUsed = false;
    #endregion

    void Awake()
    {
        // Off until the tutorial starts: the drone and the sections manager read enabled.
        enabled = false;

        if (cGameInit.m_Instance)
            cGameInit.m_Instance.UpdateLoadingProgress();
    }

    void Update()
    {
        if (!m_bTutorialEnabled || m_Stage != eStage.RUNNING || m_iNextStep >= m_Steps.Count)
        {
            return;
        }

        cGameManager l_GameManager = cGameManager.GetInstance();
        if (l_GameManager == null || !l_GameManager.IsRunnerMode() || l_GameManager.IsGamePaused())
        {
            return;
        }

        if (l_GameManager.m_fDistancePerRun >= m_Steps[m_iNextStep].m_fDistance)
        {
            m_WaitForInput = m_Steps[m_iNextStep].m_Input;
            SetTutorialStage(eStage.WAIT_FOR_INPUT);
        }
    }

    /// <summary>
    /// Starts the tutorial from its first section and step.
    /// </summary>
    public void PrepareTutorial()
    {
        Debug.Log("cTutorialManager: tutorial prepared");
        m_bTutorialEnabled = true;
        m_bTutorialSectionPlacement = true;
        m_bInputLocked = true;
        m_iNextSection = 0;
        m_iNextStep = 0;
        m_bSloMoUsed = false;
        m_WaitForInput = eInput.TAP;
        m_Stage = eStage.RUNNING;

        // As Play does (cEasyMenu.ButtonPlayPressed): the run replaces the HUB, also when the
        // tutorial is replayed from the settings.
        if (cUIManager.GetInstance() != null)
        {
            cUIManager.GetInstance().ForceHidePageGroup("HUB");
        }
    }

    public void SetTutorialStage(eStage stage)
    {
        eStage l_PreviousStage = m_Stage;
        m_Stage = stage;
        cGameManager l_GameManager = cGameManager.GetInstance();

        switch (stage)
        {
            case eStage.WAIT_FOR_INPUT:
                Debug.Log("cTutorialManager: waiting for " + m_WaitForInput);
                if (l_GameManager != null)
                {
                    l_GameManager.m_bGamePausedByTutorial = true;
                    l_GameManager.SetPause(true);
                }
                if (m_WaitForInput == eInput.ACTIVATE_DRONE && cEasyMenu.GetInstance() != null)
                {
                    cEasyMenu.GetInstance().ShowButton(cButton.eButton.INGAME_USE_DRONE, 1);
                }
                ShowStepPage(true);
                break;
            case eStage.RUNNING:
                if (l_PreviousStage == eStage.WAIT_FOR_INPUT)
                {
                    // The awaited input came: the step is done and the run goes on.
                    Debug.Log("cTutorialManager: got " + m_WaitForInput);
                    ShowStepPage(false);
                    m_iNextStep++;
                    Unpause();
                }
                break;
            case eStage.COMPLETE:
                Debug.Log("cTutorialManager: tutorial complete");
                EndTutorial();
                if (cSaveDataComponent_Player.GetInstance() != null)
                {
                    cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, true);
                    // Saved at once, as the game does after changing a setting (cGameManager.ToggleMusic).
                    if (cSaveDataManager.GetInstance() != null)
                    {
                        cSaveDataManager.GetInstance().SaveGame();
                    }
                }
                if (l_GameManager != null)
                {
                    l_GameManager.m_bShowTutorialOnGameStart = false;
                }
                break;
            case eStage.NOT_ACTIVE:
                EndTutorial();
                break;
        }
    }

    private void EndTutorial()
    {
        ShowStepPage(false);
        Unpause();
        m_bTutorialEnabled = false;
        m_bTutorialSectionPlacement = false;
        m_bInputLocked = false;
        enabled = false;
    }

    private void Unpause()
    {
        cGameManager l_GameManager = cGameManager.GetInstance();
        if (l_GameManager != null && l_GameManager.m_bGamePausedByTutorial)
        {
            l_GameManager.m_bGamePausedByTutorial = false;
            l_GameManager.SetPause(false);
        }
    }

    private void ShowStepPage(bool bShow)
    {
        if (m_iNextStep >= m_Steps.Count || string.IsNullOrEmpty(m_Steps[m_iNextStep].m_PageName) || cUIManager.GetInstance() == null)
        {
            return;
        }

        if (bShow)
        {
            cUIManager.GetInstance().TryShowPage(m_Steps[m_iNextStep].m_PageName);
        }
        else
        {
            cUIManager.GetInstance().HidePage(m_Steps[m_iNextStep].m_PageName);
        }
    }

    #region Sections
    /// <summary>
    /// The next tutorial section; once all are placed, a straight 17 until the tutorial completes.
    /// </summary>
    public void GetNextSectionNumber(out int sectionNumber, out cSection.eSectionType sectionType)
    {
        if (m_iNextSection < m_Sections.Count)
        {
            sectionNumber = m_Sections[m_iNextSection].m_SectionNumber;
            sectionType = m_Sections[m_iNextSection].m_Type;
            m_iNextSection++;
        }
        else
        {
            sectionNumber = (int)cTweakables.eSectionNumber._17;
            sectionType = cSection.eSectionType.TYPE_STRAIGHT;
        }
    }

    /// <summary>
    /// The set of the tutorial section with the given index (1 for the first section placed).
    /// </summary>
    public void GetSetItems(ref List<cSetItem> setItems, int tutorialSection)
    {
        cGameManager l_GameManager = cGameManager.GetInstance();
        if (l_GameManager == null || l_GameManager.GetSectionsManager() == null || l_GameManager.GetSectionsManager().GetSectionSetManager() == null)
        {
            return;
        }

        List<cSetItem> l_Items = l_GameManager.GetSectionsManager().GetSectionSetManager().GetSectionOfTutorial(tutorialSection);
        if (l_Items != null)
        {
            setItems.AddRange(l_Items);
        }
    }

    /// <summary>
    /// True once, when asked after the last tutorial section (the base exit) was placed: the
    /// section then completes the way out of the base and the track goes on as in a normal run.
    /// </summary>
    public bool WasLastSectionPlaced()
    {
        if (m_bTutorialEnabled && m_bTutorialSectionPlacement && m_iNextSection >= m_Sections.Count)
        {
            m_bTutorialSectionPlacement = false;
            return true;
        }
        return false;
    }
    #endregion

    #region Slow motion
    /// <summary>
    /// The slow-motion button works once in the tutorial, and not while it waits for an input.
    /// </summary>
    public bool CanTapSloMo()
    {
        return m_Stage == eStage.RUNNING && !m_bSloMoUsed;
    }

    public void TapSloMoButton()
    {
        m_bSloMoUsed = true;
    }
    #endregion
}
