// The pause page from the program's start: the back key on it resumes the run, as its Resume button does.
using Xunit;

public class PauseTests
{
    [Fact]
    public void TheBackKeyOnThePausePageResumesTheRun()
    {
        GameStart.FreshWorld();
        // No obstacle ends the run while it is paused and resumed.
        UnityEngine.Physics.autoSimulation = false;
        GameStart.StartRun();
        Assert.True(Program.Press("Pause"));
        Program.Wait(0.5f);
        Assert.True(cGameManager.GetInstance().IsGamePaused());
        float distance = cGameManager.GetInstance().m_fDistancePerRun;

        Program.Run("back");
        Program.Wait(4.0f);
        Assert.False(cGameManager.GetInstance().IsGamePaused());
        Assert.True(cGameManager.GetInstance().m_fDistancePerRun > distance);
    }
}
