/*
 * Map scene rules. Each test seeds GameData progress before loading MapPage, waits 3 s, then reads
 * the level buttons' LevelInfo locks and the progress counters. A finished level arrives as
 * ToCompleteId. The map then counts a completion, clears the id and, below level 5, raises
 * MaxAvailableId. On a third completion a rating popup comes first, and the unlock waits until it
 * is closed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest
{
    /// <summary>
    /// The button is found by name, so Locked(4) reads the LevelInfo on "level4".
    /// </summary>
    static bool Locked(int levelId)
    {
        return Find("level" + levelId).GetComponent<LevelInfo>().Locked;
    }

    [Fact]
    public void LevelsAvailableFromProgressAreUnlocked()
    {
        GameData.Instance.setMaxAvailableId(3);
        Start("MapPage");
        Play("wait 3");
        // With MaxAvailableId 3, levels 1 to 3 are open and levels 4 and 5 are locked.
        Assert.Equal(new[] { false, false, false, true, true }, Enumerable.Range(1, 5).Select(Locked));
    }

    [Fact]
    public void FinishedLevelIsCompletedAndUnlocksTheNext()
    {
        GameData.Instance.setMaxAvailableId(2);
        GameData.Instance.ToCompleteId = 2;
        Start("MapPage");
        Play("wait 3");
        Assert.Equal(3, GameData.Instance.MaxAvailableId);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
        // The pending id is back to 0 once the map has handled it.
        Assert.Equal(0, GameData.Instance.ToCompleteId);
        Assert.False(Locked(3));
        Assert.Null(Find("RateUS(Clone)"));
    }

    [Fact]
    public void EveryThirdCompletionAsksForARatingFirst()
    {
        GameData.Instance.setMaxAvailableId(3);
        // Two earlier completions make the pending level 3 the third completion.
        GameData.Instance.completeLevel(1);
        GameData.Instance.completeLevel(2);
        GameData.Instance.ToCompleteId = 3;
        Start("MapPage");
        Play("wait 3");
        Assert.NotNull(Find("RateUS(Clone)"));
        // The rating popup holds the unlock back: MaxAvailableId is still 3 until btn_close is
        // clicked, and then it becomes 4.
        Assert.Equal(3, GameData.Instance.MaxAvailableId);
        Play("click btn_close\nwait 3");
        Assert.Equal(4, GameData.Instance.MaxAvailableId);
    }

    [Fact]
    public void LastLevelUnlocksNothingFurther()
    {
        GameData.Instance.setMaxAvailableId(5);
        GameData.Instance.ToCompleteId = 5;
        Start("MapPage");
        Play("wait 3");
        // Level 5 is the last, so MaxAvailableId stays at 5 while the completion is still counted.
        Assert.Equal(5, GameData.Instance.MaxAvailableId);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void UnlockedLevelButtonLoadsItsLevelAndLockedOneDoesNothing()
    {
        Start("MapPage");
        // From a first run only level 1 is available, so clicking level2 keeps the map open.
        Play("wait 3\nclick level2\nwait 2");
        Assert.Equal("MapPage", ActiveScene);
        Play("click level1\nwait 2");
        Assert.Equal("Level1", ActiveScene);
        Assert.Equal(1, GameData.Instance.CurrentLevelId);
    }

    [Fact]
    public void QuitAsksThenGoesHome()
    {
        Start("MapPage");
        // btn_no keeps the map open; the second attempt with btn_yes goes to HomePage.
        Play("wait 3\nclick btn_quit\nwait 1\nclick btn_no\nwait 2");
        Assert.Equal("MapPage", ActiveScene);
        Play("click btn_quit\nwait 1\nclick btn_yes\nwait 2");
        Assert.Equal("HomePage", ActiveScene);
    }

    [Fact]
    public void TeaserGoesBackToTheMap()
    {
        Start("NextApp");
        Play("wait 3");
        Assert.Equal("Next on Cheerleader's Revenge.", Find("msg").GetComponent<UnityEngine.UI.Text>().text);
        // The teaser returns to the map by itself within 45 s of starting (3 s plus 42 s), with no
        // clicks.
        Play("wait 42");
        Assert.Equal("MapPage", ActiveScene);
    }
}
