/*
 * Start-up, home page navigation and console tests. The scenes list records each scene as it
 * loads. Program.Main is driven through redirected console input. Opened links are read from
 * EngineHost.OpenedUrls, and an Application.Quit call appears as a line in the log.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void LaunchPageGoesToHomePage()
    {
        Start("LanchPage");
        Play("wait 11");
        // Exactly two loads happen, in this order.
        Assert.Equal(new[] { "LanchPage", "HomePage" }, scenes);
        Assert.NotNull(Find("btn_play"));
    }

    [Fact]
    public void StartCarriesOnAfterAMistypedCommand()
    {
        var output = new StringWriter();
        var console = Console.Out;
        // "wait" without a number and "wait soon" are malformed commands. Main must keep reading,
        // so the later "show" still prints the active scene.
        Console.SetIn(new StringReader("wait\nwait soon\nwait 3\nshow"));
        Console.SetOut(output);
        Program.Main(new[] { "MapPage" });
        // Console output is restored before the assertion, so test output goes back to the normal
        // console.
        Console.SetOut(console);
        Assert.Contains("Active scene: MapPage", output.ToString());
    }

    [Fact]
    public void PlayButtonOpensStoryAndBookOpensMap()
    {
        Start("HomePage");
        Play("wait 6\nclick btn_play\nwait 3");
        Assert.Equal("StoryPage", ActiveScene);
        Play("click StoryBook\nwait 3");
        Assert.Equal("MapPage", ActiveScene);
    }

    [Fact]
    public void RateAndPrivacyOpenTheirPages()
    {
        Start("HomePage");
        Play("wait 6\nclick btn_rateus\nwait 1\nclick btn_rate\nwait 1\nclick btn_privacy\nwait 1");
        // Rating and privacy each open one link, in click order, and rating also closes the rating
        // popup.
        Assert.Equal(new[] { "https://play.google.com/store/apps/details?id=com.ninja.cheerleadersrevenge",
            "http://www.privacy-site.example/privacy-policy/" }, EngineHost.OpenedUrls);
        Assert.Null(Find("RateUS(Clone)"));
    }

    [Fact]
    public void ResetAsksThenClearsProgress()
    {
        GameData.Instance.setMaxAvailableId(3);
        Start("HomePage");
        Play("wait 6\nclick btn_reset\nwait 1\nclick btn_no\nwait 1");
        // btn_no leaves progress at 3; btn_yes brings MaxAvailableId back to 1.
        Assert.Equal(3, GameData.Instance.MaxAvailableId);
        Play("click btn_reset\nwait 1\nclick btn_yes\nwait 1");
        Assert.Equal(1, GameData.Instance.MaxAvailableId);
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Start("HomePage");
        Play("wait 6\nkey Escape\nwait 1\nclick btn_no\nwait 1");
        // Quitting is seen only as this log line, so the test checks for it after each answer.
        Assert.DoesNotContain("Application.Quit", log);
        Play("key Escape\nwait 1\nclick btn_yes\nwait 1");
        Assert.Contains("Application.Quit", log);
    }
}
