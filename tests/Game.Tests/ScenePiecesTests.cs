// Results texts: scene pieces the host adds (host/Menus.cs), from the program's start.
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

    // The results page shows the run's score, the highscore it set, the distance and the gems.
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
}
