// Boot, start a run, tutorial: the start as the program joins it (the host's builders, frame step and commands).
using UnityEngine;
using Xunit;

public class BootTests
{
    static cGameManager Game { get { return cGameManager.GetInstance(); } }

    /// <summary>The loading bar fills to 100% and the main menu comes up.</summary>
    [Fact]
    public void BootFillsTheLoadingBarAndReachesTheMainMenu()
    {
        GameStart.FreshWorld();

        GameStart.Boot(true);

        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.Equal("100% Complete", cGameInit.m_Instance.m_Text.text);
        Assert.True(cUIManager.GetInstance().IsPageVisible("HUB"));
        Assert.False(Game.IsRunnerMode());
    }

    /// <summary>
    /// The first start runs the tutorial; answering each hint with its input completes it,
    /// saves "played tutorial", and the next start on the same data folder goes to the menu.
    /// </summary>
    [Fact]
    public void TheTutorialCompletesByItsInputsAndTheNextStartGoesToTheMenu()
    {
        GameStart.FreshWorld();
        GameStart.Boot(false);
        Assert.True(Program.IsInTutorial());
        Assert.False(cUIManager.GetInstance().IsPageVisible("HUB"));
        cTutorialManager tutorial = Game.m_TutorialManager;

        int answered = 0;
        for (float t = 0.0f; tutorial.m_bTutorialEnabled; t += Program.FRAME)
        {
            Assert.True(t < 60.0f, "tutorial not complete; waiting for " + tutorial.m_WaitForInput);
            if (tutorial.m_Stage == cTutorialManager.eStage.WAIT_FOR_INPUT)
            {
                Program.Run(Command(tutorial.m_WaitForInput));
                Assert.Equal(cTutorialManager.eStage.RUNNING, tutorial.m_Stage);
                answered++;
            }
            Program.Step();
        }

        Assert.Equal(tutorial.m_Steps.Count, answered);
        Assert.True(Game.IsRunnerMode());
        Assert.NotEqual(cSectionsManager.eEnvironment.BASE, Game.GetSectionsManager().m_MainSection.m_EnvironmentType);

        GameStart.Restart();
        Assert.True(Program.IsInMenu());
    }

    /// <summary>A tutorial step that waits for a swipe left ignores a swipe right.</summary>
    [Fact]
    public void TheTutorialIgnoresTheWrongInput()
    {
        GameStart.FreshWorld();
        GameStart.Boot(false);
        cTutorialManager tutorial = Game.m_TutorialManager;
        for (float t = 0.0f; t < 20.0f && tutorial.m_Stage != cTutorialManager.eStage.WAIT_FOR_INPUT; t += Program.FRAME)
        {
            Program.Step();
        }
        Assert.Equal(cTutorialManager.eInput.SWIPE_LEFT, tutorial.m_WaitForInput);
        Assert.True(Game.IsGamePaused());

        Program.Run("swipe right");

        Assert.Equal(cTutorialManager.eStage.WAIT_FOR_INPUT, tutorial.m_Stage);
        Assert.True(Game.IsGamePaused());
    }

    /// <summary>The host command that gives the awaited input.</summary>
    static string Command(cTutorialManager.eInput input)
    {
        switch (input)
        {
            case cTutorialManager.eInput.SWIPE_LEFT: return "swipe left";
            case cTutorialManager.eInput.SWIPE_RIGHT: return "swipe right";
            case cTutorialManager.eInput.SWIPE_UP: return "swipe up";
            case cTutorialManager.eInput.SWIPE_DOWN: return "swipe down";
            case cTutorialManager.eInput.ACTIVATE_DRONE: return "press UseDrone";
            default: return "tap";
        }
    }

    /// <summary>A tap on the menu or its Play button counts 3-2-1, then the run goes on in "InGame".</summary>
    [Theory]
    [InlineData("tap")]
    [InlineData("press Play")]
    public void ATapOrPlayStartsARunWhoseDistanceGrows(string command)
    {
        GameStart.FreshWorld();
        GameStart.Boot(true);

        Program.Run(command);
        Program.Wait(2.0f);
        Assert.True(cUIManager.GetInstance().IsPageVisible("ingame_321GO_Page"));
        Assert.False(Game.IsRunnerMode());
        Program.Wait(2.0f);

        Assert.True(Game.IsRunnerMode());
        Assert.True(cUIManager.GetInstance().IsPageVisible("InGame"));
        float distance = Game.m_fDistancePerRun;
        Program.Wait(1.0f);
        Assert.True(Game.m_fDistancePerRun > distance);
    }
}
