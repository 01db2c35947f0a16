/*
 * Plays whole levels through runner scripts made of "wait seconds", "click name", "drag source
 * target" and "hold name seconds" lines. Each test checks which scene is active afterwards and how
 * GameData progress has changed. The level scripts stop short of a final interaction, and the
 * tests play that part themselves. CheerLeadTests drives the jumping level frame by frame and
 * checks both a lost round and a won round.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// After the closing 60 s wait the scene is still Level1. The level only ends after the phone
    /// step that the ward test plays next.
    /// </summary>
    const string Level1 = @"wait 3
click level1
wait 13
drag Thermometer Armpit
wait 2.5
click Style1
wait 1
click btn_select
wait 3.5
drag BloodPressure Arm
wait 1
click Pump
wait 2.5
click Pump
wait 2.5
click Pump
wait 1.5
drag XRay Leg 2.5
wait 1.5
click Bone
wait 0.5
click Bone
wait 0.5
click Bone
wait 2
drag Plaster Leg
wait 1.5
drag Medicine Mouth
wait 17
drag Tissue Eyes
wait 1
drag Tissue Eyes
wait 60";

    /// <summary>
    /// Starts inside Level2 and runs to the map. The closing 7 s wait after clicking Tie is what
    /// the tests rely on to leave the scene.
    /// </summary>
    const string Level2 = @"wait 14
drag Uniform BodyZone
wait 5
drag Comb HairZone
wait 1
drag Comb HairZone
wait 1
drag EyePen EyeZone
wait 4.5
click eye_color_3
hold EyeShadowPaint 0.5
click btn_eye_lash
wait 1.2
click eye_lash_2
click btn_eye_sticker
wait 1.2
click eye_sticker_1
click btn_eye_diamond
wait 1.2
click eye_diamond_0
drag eye_gem_0 EyeArea
click btn_eye_close
wait 2
drag LipGlossTool MouthZone
wait 6
click lipgloss_2
wait 0.5
click btn_select
wait 3
drag BlusherTool CheekZone
wait 6
click blusher_3
wait 0.5
click btn_select
wait 3
drag BowTieTool NeckZone
wait 4
drag Tie SwipeLeft
wait 1
drag Tie SwipeRight
wait 1
drag Tie SwipeDown
wait 1
click Tie
wait 7";

    /// <summary>
    /// The scene is still Level4 after this script, even after the 90 s wait. The aisle test then
    /// clicks Avatar to finish the level.
    /// </summary>
    const string Level4 = @"wait 11
drag Broom Dirt1
wait 2
drag Broom Dirt2
wait 2
drag TimeTableTool TimeTableZone
wait 3
drag TablePiece1 TableSlot1
wait 1
drag TablePiece2 TableSlot2
wait 1
drag TablePiece3 TableSlot3
wait 1
drag TablePiece4 TableSlot4
wait 1
drag TablePiece5 TableSlot5
wait 3
drag StickerTool StickerZone
wait 3
click StickerItem2
wait 1
click btn_select
wait 3
drag BagTool BagZone
wait 1
drag Book BagZone
wait 90";

    /// <summary>
    /// One photo round, played six times in a row by the bathroom test.
    /// </summary>
    const string Level5Photo = @"click PhotoStack
wait 1
click IntegrityPhoto
wait 1.5";

    /// <summary>
    /// The level stays open after this script; the bathroom test then plays the phone and voice
    /// steps to reach the teaser.
    /// </summary>
    const string Level5End = @"wait 3
drag Towel dirt_right
wait 0.5
drag Towel dirt_right
wait 0.5
drag Towel dirt_right
wait 0.5
drag EyeDrops left_eye
wait 3
drag EyeDrops right_eye
wait 3
drag PeanutBar ChocolatePot
wait 1
drag Bar0 Mold
wait 7
drag Bar1 Mold
wait 10
drag ChocolateBar Mouth
wait 60";

    [Fact]
    public void WardLevelFromTheMapToItsEnd()
    {
        Start("MapPage");
        Play(Level1);
        // Level1 is still active at this point, so the level has not finished during the ward
        // script itself.
        Assert.Equal("Level1", ActiveScene);
        Play("drag Phone Hand\nwait 1\nclick btn_answer\nwait 60");
        Assert.Equal("MapPage", ActiveScene);
        // From a first run MaxAvailableId goes from 1 to 2, and this one finish counts as one
        // completion.
        Assert.Equal(2, GameData.Instance.MaxAvailableId);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void BedroomLevelToItsEnd()
    {
        Start("Level2");
        Play(Level2);
        Assert.Equal("MapPage", ActiveScene);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void BowTieClosedEarlyCanBeUsedAgain()
    {
        Start("Level2");
        // Replace puts a close of the bow-tie popup and a second drag right after the first drag,
        // leaving the rest of the script as it is. The level must still reach the map.
        Play(Level2.Replace("drag BowTieTool NeckZone", "drag BowTieTool NeckZone\nwait 4\nclick btn_tie_close\nwait 2\ndrag BowTieTool NeckZone"));
        Assert.Equal("MapPage", ActiveScene);
    }

    [Fact]
    public void AisleLevelToItsEnd()
    {
        Start("Level4");
        Play(Level4);
        Assert.Equal("Level4", ActiveScene);
        Play("click Avatar\nwait 90");
        Assert.Equal("MapPage", ActiveScene);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
    }

    [Fact]
    public void BathroomLevelEndsInTheTeaser()
    {
        Start("Level5");
        Play("wait 15\ndrag PhotoBox Desk\nwait 1");
        for (int i = 0; i < 6; i++)
        {
            Play(Level5Photo);
        }
        Play(Level5End);
        Assert.Equal("Level5", ActiveScene);
        Play("click Phone\nwait 1\nclick msg_close\nwait 1.5\nclick VoiceBox\nwait 55");
        Assert.Equal("NextApp", ActiveScene);
        // The teaser leaves ToCompleteId at 5. MapTests show that the map handles a pending
        // ToCompleteId and then sets it back to 0.
        Assert.Equal(5, GameData.Instance.ToCompleteId);
    }
}

/// <summary>
/// Tests for the Level3 jumping game.
/// </summary>
public class CheerLeadTests : GameTest
{
    [Fact]
    public void RowsGetSmallerAsTheJumperRises()
    {
        Start("Level3");
        Play("wait 12\nclick TapBegin");
        var balls = Find("BallManager").transform;
        var seen = new HashSet<Transform>();
        var rows = new List<int>();
        // The loop runs 750 frames (30 × 25), each one a single EngineHost.Frame step.
        for (int frame = 0; frame < 30 * 25; frame++)
        {
            EngineHost.Frame();
            // HashSet.Add returns true only for a child not seen before, so "added" counts the
            // balls that appeared this frame. For example, three new children in one frame add a
            // row of 3.
            int added = Enumerable.Range(0, balls.childCount).Count(i => seen.Add(balls.GetChild(i)));
            if (added > 0)
            {
                rows.Add(added);
            }
        }
        Assert.Equal("Target: 100 Feet", Find("txt_target").GetComponent<Text>().text);
        Assert.Equal(3, rows.First());
        Assert.Contains(2, rows);
        Assert.Equal(1, rows.Last());
        // Rows must never grow, so a run like 3, 3, 2, 1 passes and 2, 3 fails.
        Assert.Equal(rows.OrderByDescending(r => r), rows);
    }

    [Fact]
    public void FallShortOffersTheReplayThenHundredFeetWins()
    {
        Start("Level3");
        // Pausing and resuming mid-jump, then tapping TapBegin_Pause, makes the jump fall short.
        // The replay button shows and a score from 1 to 99 is kept.
        Play("wait 12\nclick TapBegin\nwait 4.8\npause\nwait 2\nresume\nclick TapBegin_Pause\nwait 23");
        Assert.Equal("Level3", ActiveScene);
        Assert.NotNull(Find("btn_replay"));
        Assert.InRange(GameData.Instance.MaxScore, 1, 99);
        Play("click btn_replay\nwait 1.5\nclick TapBegin\nwait 3.8");
        // The test holds the jump ball for up to 45 rounds of 0.2 s plus a 0.1 s wait, stopping
        // early once no JumpBall clone is left.
        for (int i = 0; i < 45 && Find("JumpBall(Clone)") != null; i++)
        {
            Play("hold JumpBall(Clone) 0.2\nwait 0.1");
        }
        Play("wait 50");
        Assert.Equal("MapPage", ActiveScene);
        // At least 100 matches the "Target: 100 Feet" text checked in the first test. This win is
        // what counts the completion.
        Assert.True(GameData.Instance.MaxScore >= 100);
        Assert.Equal(1, GameData.Instance.LevelCompleteTimes);
    }
}
