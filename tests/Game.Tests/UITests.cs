// The pages every job shows (cUIManager, cUIPageGroup, cUIPage): the rule of root pages that share a group.
using UnityEngine;
using Xunit;

public class UITests
{
    /// <summary>
    /// Builds a page under the given group with the components a page needs; it is created
    /// inactive, so it starts hidden.
    /// </summary>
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
        GameStart.FreshWorld();
        GameObject ui = new GameObject("UI");
        // The manager object stays inactive until its group and pages are attached; after
        // activation, one Step is enough for the manager to report it has loaded.
        ui.SetActive(false);
        cUIManager manager = ui.AddComponent<cUIManager>();
        GameObject group = new GameObject("Root");
        group.transform.SetParent(ui.transform, false);
        group.AddComponent<cUIPageGroup>().m_GroupType = cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL;
        GameObject hub = Page(group, "HUB");
        GameObject inGame = Page(group, "InGame");
        ui.SetActive(true);
        Program.Step();
        Assert.True(manager.m_bLoaded);

        manager.ShowPage("HUB");
        // One step after the request, HUB is only becoming visible. Waiting half a second lets its
        // fade finish, which leaves its alpha at 1.
        Program.Step();
        Assert.True(manager.IsPageBecomingVisible("HUB"));
        Assert.False(manager.IsPageVisible("HUB"));
        Assert.True(manager.IsWaitingForPages());
        Program.Wait(0.5f);
        Assert.True(manager.IsPageVisible("HUB"));
        Assert.False(manager.IsWaitingForPages());
        Assert.Equal(1.0f, hub.GetComponent<CanvasGroup>().alpha);

        // Both pages share one root-level group, so showing InGame starts hiding HUB in the same
        // step.
        manager.TryShowPage("InGame");
        Program.Step();
        Assert.True(manager.IsPageBecomingVisible("InGame"));
        Assert.True(manager.IsPageBecomingHidden("HUB"));
        Program.Wait(0.5f);
        Assert.True(manager.IsPageVisible("InGame"));
        Assert.False(manager.IsPageVisibleOrBecomingVisible("HUB"));
        Assert.False(hub.activeSelf);
        Assert.Equal("InGame", manager.GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_ROOT_LEVEL).GetCurrentPage());
        // No overlay group was created, so this lookup returns null.
        Assert.Null(manager.GetTopMostPageGroupOfType(cUIPageGroup.eGroupType.GROUP_TYPE_OVERLAY));
    }
}
