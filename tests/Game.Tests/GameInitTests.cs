// The loading bar: cGameInit.Update moves the shown progress by the rules in its comment and writes "NN% Complete".
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameInitTests
{
    const float kFrame = Program.FRAME;

    [Theory]
    [InlineData(40f, 30f, kFrame, 31f, "31% Complete")]     // below 60, more than 5 behind: 1 a frame
    [InlineData(33f, 30f, 0.2f, 30.6f, "30% Complete")]     // below 60, within 5: 3 a second, shown truncated
    [InlineData(20f, 30f, kFrame, 20f, "20% Complete")]     // below the shown value: drops to the real one
    [InlineData(70f, 50f, kFrame, 51f, "51% Complete")]     // 60 to 80: at most 1 a frame
    [InlineData(70f, 69.5f, kFrame, 70f, "70% Complete")]   // ... never past the real value
    [InlineData(90f, 10f, kFrame, 90f, "90% Complete")]     // above 80: jumps to the real value
    [InlineData(130f, 0f, kFrame, 130f, "100% Complete")]   // the text stops at 100, the value does not
    public void OneFrameMovesTheShownProgressByItsRule(float total, float shown, float frame, float expected, string text)
    {
        GameStart.FreshWorld();
        GameObject go = new GameObject("GameInit");
        go.SetActive(false);
        cGameInit init = go.AddComponent<cGameInit>();
        init.m_Text = new GameObject("Progress Text").AddComponent<TextMeshProUGUI>();
        init.m_ProgressBar = new GameObject("Progress Bar").AddComponent<Image>();
        go.SetActive(true);
        init.m_fMainSceneLoadingProgress = total;
        init.m_fLoadingProgressDisplay = shown;

        PlayerLoopStandIn.Step(frame);

        Assert.Equal(expected, init.m_fLoadingProgressDisplay, 3);
        Assert.Equal(text, init.m_Text.text);
    }
}
