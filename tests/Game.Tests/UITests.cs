// Pages (cUIManager, cUIPageGroup, cUIPage) and the tutorial (cTutorialManager through cInputManager).
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class UITests
{
    const float FRAME = 1.0f / 60.0f;

    static void Wait(float seconds)
    {
        for (float t = 0.0f; t < seconds; t += FRAME)
        {
            PlayerLoopStandIn.Step(FRAME);
        }
    }

    /// <summary>
    /// The page events are static: handlers of objects destroyed by an earlier test are dropped.
    /// </summary>
    static void FreshWorld()
    {
        PlayerLoopStandIn.Reset();
        cUIPage.OnPageShow = delegate { };
        cUIPage.OnPageHide = delegate { };
        cUIPage.OnPageEnterAction = delegate { };
        cUIPage.OnPageExitAction = delegate { };
        cUIPage.OnPageClosedViaBackButton = delegate { };
        cUITab.OnTabPressed = delegate { };
    }

    static GameObject Page(GameObject group, string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(group.transform, false);
        go.AddComponent<CanvasGroup>();
        go.AddComponent<cUITransition>();
        go.AddComponent<cUIPage>();
        return go;
    }

    [Fact]
    public void ShowingARootPageMakesItVisibleOnlyAfterItsFadeAndHidesTheOtherRootPageOfItsGroup()
    {
        FreshWorld();
        GameObject ui = new GameObject("UI");
        ui.SetActive(false);
        cUIManager manager = ui.AddComponent<cUIManager>();
        GameObject group = new GameObject("Root");
        group.transform.SetParent(ui.transform, false);
        group.AddComponent<cUIPageGroup>().m_GroupType = cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL;
        GameObject hub = Page(group, "HUB");
        GameObject inGame = Page(group, "InGame");
        ui.SetActive(true);
        Wait(FRAME);
        Assert.True(manager.m_bLoaded);

        manager.ShowPage("HUB");
        Wait(FRAME);
        Assert.True(manager.IsPageBecomingVisible("HUB"));
        Assert.False(manager.IsPageVisible("HUB"));
        Assert.True(manager.IsWaitingForPages());
        Wait(0.5f);
        Assert.True(manager.IsPageVisible("HUB"));
        Assert.False(manager.IsWaitingForPages());
        Assert.Equal(1.0f, hub.GetComponent<CanvasGroup>().alpha);

        manager.TryShowPage("InGame");
        Wait(FRAME);
        Assert.True(manager.IsPageBecomingVisible("InGame"));
        Assert.True(manager.IsPageBecomingHidden("HUB"));
        Wait(0.5f);
        Assert.True(manager.IsPageVisible("InGame"));
        Assert.False(manager.IsPageVisibleOrBecomingVisible("HUB"));
        Assert.False(hub.activeSelf);
        Assert.Equal("InGame", manager.GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL).GetCurrentPage());
        Assert.Null(manager.GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY));
    }

    [Fact]
    public void FirstBootTutorialWaitingForASwipeLeftIgnoresASwipeRightAndRunsOnAfterTheSwipeLeft()
    {
        FreshWorld();
        string data = Path.Combine(Path.GetTempPath(), "ui-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        Scenes.Register();
        Scenes.BuildBoot();
        Assert.True(Program.Boot(60.0f));

        // No save yet: the first start is the tutorial run, which stops at its first step.
        cTutorialManager tutorial = cGameManager.GetInstance().m_TutorialManager;
        Assert.True(tutorial.m_bTutorialEnabled);
        for (float t = 0.0f; t < 20.0f && tutorial.m_Stage != cTutorialManager.eStage.WAIT_FOR_INPUT; t += FRAME)
        {
            Program.Step();
        }
        Assert.Equal(cTutorialManager.eStage.WAIT_FOR_INPUT, tutorial.m_Stage);
        Assert.Equal(cTutorialManager.eInput.SWIPE_LEFT, tutorial.m_WaitForInput);
        Assert.True(cGameManager.GetInstance().IsGamePaused());

        Program.Swipe(new Vector2(1.0f, 0.0f));
        Assert.Equal(cTutorialManager.eStage.WAIT_FOR_INPUT, tutorial.m_Stage);
        Assert.True(cGameManager.GetInstance().IsGamePaused());

        Program.Swipe(new Vector2(-1.0f, 0.0f));
        Assert.Equal(cTutorialManager.eStage.RUNNING, tutorial.m_Stage);
        Assert.False(cGameManager.GetInstance().IsGamePaused());
    }
}
