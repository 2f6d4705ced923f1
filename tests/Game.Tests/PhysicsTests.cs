// The run meets its track: the engine stand-in's physics pass reports the contacts; the player reads `show`.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs played as a user plays them from the host: `show` tells what lies ahead in each lane,
/// swipes answer it, and the physics pass of the engine stand-in reports every contact to the
/// game's own handlers (no test sends a contact here).
/// </summary>
public class PhysicsTests
{
    static readonly Vector2[] Sideways = { new Vector2(-1.0f, 0.0f), new Vector2(1.0f, 0.0f) };

    static readonly string[] Deadly = { "jump", "slide", "block", "crate", "wall" };

    static cGameManager Game { get { return cGameManager.GetInstance(); } }

    static int Lane { get { return (int)Game.GetCharacterController().m_TargetLane; } }

    static int Stat(cStatsEnum.eIntStats stat) { return cSaveDataComponent_Stats.GetInstance().GetIntStat(stat, cStatsEnum.eStatPeriod.STATPERIOD_CURRENT_GAME); }

    /// <summary>What `show` lists ahead in the left, middle and right lanes, nearest first ("gem 24 m"); nothing outside a run.</summary>
    static string[][] Ahead()
    {
        TextWriter console = Console.Out;
        StringWriter text = new StringWriter();
        Console.SetOut(text);
        try
        {
            Program.Show();
        }
        finally
        {
            Console.SetOut(console);
        }
        string[] names = { "left", "middle", "right" };
        string[][] lanes = { new string[0], new string[0], new string[0] };
        foreach (string line in text.ToString().Split('\n'))
        {
            for (int i = 0; i < 3; i++)
            {
                string prefix = "host: ahead " + names[i] + ": ";
                if (line.StartsWith(prefix))
                {
                    string items = line.Substring(prefix.Length).Trim();
                    lanes[i] = items == "clear" ? new string[0] : items.Split(new string[] { ", " }, StringSplitOptions.None);
                }
            }
        }
        return lanes;
    }

    static string Kind(string item) { return item.Split(' ')[0]; }

    static int Metres(string item) { return int.Parse(item.Split(' ')[1]); }

    /// <summary>The nearest obstacle listed in the lane, or null.</summary>
    static string FirstObstacle(string[] lane) { return lane.FirstOrDefault(item => Deadly.Contains(Kind(item))); }

    /// <summary>
    /// Whether a lane whose first obstacle is this suits: farther than 20 m and, if a kind is
    /// wanted, of that kind; without one, clear for 25 m or, if passable, one that a jump or a
    /// slide passes.
    /// </summary>
    static bool Fits(string obstacle, string wanted, bool passable)
    {
        if (wanted != null)
        {
            return obstacle != null && Kind(obstacle) == wanted && Metres(obstacle) > 20;
        }
        return obstacle == null || Metres(obstacle) > 25 || (passable && (Kind(obstacle) == "jump" || Kind(obstacle) == "slide"));
    }

    /// <summary>Steered once into a lane whose first item is a gem, the runner collects it and dies at the first obstacle of that lane; the game-over page follows.</summary>
    [Fact]
    public void ARunWithoutInputCollectsTheGemsInItsLaneAndDiesAtItsFirstObstacle()
    {
        int lane = -1;
        for (int attempt = 0; lane < 0; attempt++)
        {
            // A new run when this one ends before any lane starts with a gem (the track is random).
            Assert.True(attempt < 5, "no lane starts with a gem");
            GameStart.FreshWorld();
            GameStart.StartRun();
            for (float t = 0.0f; lane < 0 && Game.IsRunnerAlive() && t < 20.0f; t += Program.FRAME)
            {
                string[][] ahead = Ahead();
                lane = Array.FindIndex(ahead, items => items.Length > 0 && Kind(items[0]) == "gem" && Metres(items[0]) > 20);
                Program.Step();
            }
        }
        if (lane != Lane)
        {
            Program.Swipe(Sideways[lane < Lane ? 0 : 1]);
        }

        string last = null;
        for (float t = 0.0f; Game.IsRunnerAlive(); t += Program.FRAME)
        {
            Assert.True(t < 60.0f, "still alive");
            last = FirstObstacle(Ahead()[lane]);
            Program.Step();
        }

        Assert.True(Stat(cStatsEnum.eIntStats.INTSTAT_GEMS_COLLECTED) >= 1);
        Assert.True(last != null && Metres(last) <= 2, "died at " + last);
        Assert.Equal(1, Stat(cStatsEnum.eIntStats.INTSTAT_DEATHS));
        for (float t = 0.0f; !cUIManager.GetInstance().IsPageVisible("GameOver"); t += Program.FRAME)
        {
            Assert.True(t < 5.0f, "no game-over page");
            Program.Step();
        }
        Assert.False(Game.IsRunnerMode());
    }

    /// <summary>A jump clears a jump obstacle, a slide passes under a slide obstacle; the rest is dodged by lane.</summary>
    [Fact]
    public void AJumpClearsAJumpObstacleAndASlidePassesUnderASlideObstacle()
    {
        GameStart.FreshWorld();
        GameStart.StartRun();
        int jumped = 0, slid = 0;
        string seen = null;
        for (float t = 0.0f; jumped == 0 || slid == 0; t += Program.FRAME)
        {
            Assert.True(t < 600.0f, "jumped " + jumped + ", slid " + slid);
            Assert.True(Game.IsRunnerAlive(), "died in lane " + Lane + " after " + seen);
            string[][] ahead = Ahead();
            seen = string.Join(" | ", ahead.Select(items => string.Join(", ", items)));
            string first = FirstObstacle(ahead[Lane]);
            if (Game.GetAnimationController().IsJumping() || Game.GetAnimationController().IsSliding())
            {
                // In the air or down already.
            }
            else if (first != null && Kind(first) == "jump" && Metres(first) <= 10)
            {
                Program.Swipe(new Vector2(0.0f, 1.0f));
                jumped++;
            }
            else if (first != null && Kind(first) == "slide" && Metres(first) <= 10)
            {
                Program.Swipe(new Vector2(0.0f, -1.0f));
                slid++;
            }
            else
            {
                // Away from an obstacle that only a lane change passes; otherwise towards a lane
                // that starts with what is still to be tried.
                string wanted = jumped == 0 ? "jump" : "slide";
                bool away = first != null && Metres(first) <= 25 && Kind(first) != "jump" && Kind(first) != "slide";
                int[] sides = { Lane - 1, Lane + 1 };
                int other = Array.FindIndex(sides, i => i >= 0 && i <= 2 && Fits(FirstObstacle(ahead[i]), away ? null : wanted, false));
                if (other < 0 && away)
                {
                    other = Array.FindIndex(sides, i => i >= 0 && i <= 2 && Fits(FirstObstacle(ahead[i]), null, true));
                }
                if (other >= 0 && (away || first == null || Metres(first) > 20))
                {
                    Program.Swipe(Sideways[other]);
                }
            }
            Program.Step();
        }
        Program.Wait(0.6f);

        Assert.True(Game.IsRunnerAliveAndRunnerMode());
        Assert.Equal(0, Stat(cStatsEnum.eIntStats.INTSTAT_DEATHS));
    }
}
