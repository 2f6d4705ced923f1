// J20 weekly tournament, J21 social (a player signed in by the sign-in file), J34 cloud save sync (two data folders, one cloud file): from the program's start.
using System;
using System.IO;
using UnityEngine;
using Xunit;
using ZendeNor;

public class SocialSyncTests : IDisposable
{
    public void Dispose()
    {
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, null);
    }

    [Fact]
    public void ASignedInPlayerSeesLastWeeksBoardAndIsWelcomed()
    {
        string signIn = Path.Combine(GameStart.FreshWorld(), "signin.json");
        File.WriteAllText(signIn, "{ \"facebook\": \"Ann\", \"weekly\": { \"Main\": [0, 4000] }, \"friends\": ["
            + " { \"facebook\": \"Bob\", \"weekly\": { \"Main\": [0, 5000] } }, { \"facebook\": \"Cy\", \"weekly\": { \"Main\": [0, 500] } } ] }");
        Environment.SetEnvironmentVariable(cSocialPlayerManager.m_SignInFileSetting, signIn);
        GameStart.Boot();
        Program.Wait(5.0f);

        // J20: last week's Facebook board, best first; J21: the welcome with the Facebook first name.
        Assert.True(cPopupManager.GetInstance().IsPopupActive("popup_WeeklyLeaderboard"));
        Assert.Equal("Bob", GameObject.Find("Name1").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("4000", GameObject.Find("Score2").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("Welcome Ann!", GameObject.Find("FacebookWelcomeNotification").GetComponent<cFacebookWelcomeNotification>().m_DescriptionText.text);
    }
}
