using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The start as the program joins it: the host's scene builders, the frame step and the touch
/// screen, on a fresh data folder.
/// </summary>
public class HostTests
{
    /// <summary>
    /// A fresh start. playedTutorial: as after a first start (the first one runs the tutorial).
    /// </summary>
    static void StartGame(bool playedTutorial)
    {
        PlayerLoopStandIn.Reset();
        string data = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", data);
        Scenes.Register();
        Scenes.BuildBoot();
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, playedTutorial);
    }

    [Fact]
    public void BootReachesTheMainMenu()
    {
        StartGame(true);

        Assert.True(Program.Boot(60.0f));
        Assert.Equal("MainScene", Application.loadedLevelName);
        Assert.True(cUIManager.GetInstance().IsPageVisible("HUB"));
        Assert.False(cGameManager.GetInstance().IsRunnerMode());
    }

    [Fact]
    public void TheFirstStartRunsTheTutorial()
    {
        StartGame(false);

        Assert.True(Program.Boot(60.0f));
        Assert.True(Program.IsInTutorial());
        Assert.False(cUIManager.GetInstance().IsPageVisible("HUB"));
    }

    [Fact]
    public void ATapStartsARunWhoseDistanceGrows()
    {
        StartGame(true);
        Assert.True(Program.Boot(60.0f));

        Program.Tap();
        Program.Wait(4.0f);

        Assert.True(cGameManager.GetInstance().IsRunnerMode());
        Assert.True(cUIManager.GetInstance().IsPageVisible("InGame"));
        float distance = cGameManager.GetInstance().m_fDistancePerRun;
        Program.Wait(1.0f);
        Assert.True(cGameManager.GetInstance().m_fDistancePerRun > distance);
    }
}
