// J14 results texts and J20 weekly prize: scene pieces the host adds (host/Menus.cs), from the program's start.
using ElneRex;
using UnityEngine;
using Xunit;

public class ScenePiecesTests
{
    static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TMPro.TextMeshProUGUI>().text;
    }

    static int Stat(cStatsEnum.eIntStats stat)
    {
        return cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME);
    }

    // J14: the results page shows the run's score, the highscore it set, the distance and the gems.
    [Fact]
    public void TheResultsShowTheRun()
    {
        GameStart.FreshWorld();
        // The run lasts (no obstacle is met) until it is ended.
        Physics.autoSimulation = false;
        GameStart.StartRun();
        Program.Wait(3.0f);
        GameStart.EndRun();

        int score = Stat(cStatsEnum.eIntStats.INTSTAT_POINTS_SCORED);
        Assert.True(score > 0);
        Assert.Equal(score.ToString("#,##0"), Text("RunScore"));
        Assert.Equal(score.ToString("#,##0"), Text("RunHighscore"));
        Assert.Equal(((int)cGameManager.GetInstance().m_fDistancePerRun).ToString("#,##0") + "m", Text("RunDistance"));
        Assert.Equal(Stat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED).ToString("#,##0"), Text("RunGems"));
    }

    // J20: the weekly results popup opens from the menu; its board's refresh gives the prize to the
    // player placed first, paid when the popup closes.
    [Fact]
    public void TheWeeklyWinnerGetsThePrize()
    {
        GameStart.FreshWorld();
        Scenes.Register();
        Scenes.BuildBoot();
        // The reward table: first of at least one scoring player wins 500 gems ("Diamonds").
        cWeeklyTournamentManager.cWeeklyTournamentRewards reward = cWeeklyTournamentManager.GetInstance().m_WeeklyTournamentRewards[0];
        reward.m_MinPlayersNeeded = 1;
        reward.m_NumItemsToGive = 500;
        cSaveDataComponent_Player.GetInstance().GetSaveData().SetPlayerSetting(cSaveDataComponent_Player.ePlayerSettings.PLAYER_SETTINGS_PLAYED_TUTORIAL, true);
        Assert.True(Program.Boot(60.0f));
        // What the social service would have: last week's results to show, with the player's score.
        ZendeNor.cSocialPlayerManager social = ZendeNor.cSocialPlayerManager.GetInstance();
        social.GetLeaderboardMode("Main").ShowWeeklyLeaderboardIndex = 0;
        social.GetMe().ForceScoreUpdate(1200, "Main", 0);
        int gems = cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID);

        Program.Wait(6.0f);

        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_WeeklyLeaderboard"));
        Assert.Equal("You've won 500 Diamonds", Text("Reward"));
        Assert.Equal("1200", Text("Weekly1Score"));
        Assert.False(social.ShouldShowWeeklyResults("Main"));
        Assert.True(Program.Press("WeeklyClose"));
        Program.Wait(2.0f);
        Assert.Equal(gems + 500, cFatStoreManager.GetInstance().GetItemBalance(FatStore.GEMS_CURRENCY_ITEM_ID));
    }
}
