// Ads: with a network the main menu's rewarded video covers the game, which mutes and holds the menu, then restores them when the ad closes.
using System;
using UnityEngine;
using Xunit;

public class AdsTests : IDisposable
{
    public void Dispose()
    {
        Environment.SetEnvironmentVariable("GAME_NETWORK", null);
    }

    [Fact]
    public void MenuVideoMutesAndHoldsTheMenuUntilItCloses()
    {
        GameStart.FreshWorld();
        Environment.SetEnvironmentVariable("GAME_NETWORK", "wifi");
        Physics.autoSimulation = false;
        GameStart.Boot();
        cGameManager game = cGameManager.GetInstance();
        cAudioManager audio = game.m_AudioManager;

        Assert.True(Program.Press("VideoAd"));
        Program.Tap();
        Program.Wait(4.0f);

        Assert.False(game.IsRunnerMode());
        Assert.False(game.m_bSoundEnabled);
        Assert.Equal(0.0f, audio.m_MusicSource[audio.m_CurrentMusicSource].volume);

        Program.Wait(2.0f);

        Assert.True(game.m_bSoundEnabled);
        Assert.True(audio.m_MusicSource[audio.m_CurrentMusicSource].volume > 0.0f);
        Program.Tap();
        Program.Wait(4.0f);
        Assert.True(game.IsRunnerMode());
    }
}
