/*
 * Tests for level tools: drops outside a tool's zone, finishing a tool when there is no button
 * list, counting comb rubs, and the lip-gloss popup's painting. The painting is measured by
 * copying the painter's render texture into a Texture2D and counting the pixels that are not fully
 * transparent.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    /// <summary>
    /// ReadPixels reads from RenderTexture.active, so the painter's texture is made active first.
    /// Pixel index i maps to x = i % width and y = i / width; on a 4×2 texture, i = 5 gives (1, 1).
    /// </summary>
    static int Painted(RenderTexturePainter painter)
    {
        var texture = new Texture2D(painter.renderTexture.width, painter.renderTexture.height);
        RenderTexture.active = painter.renderTexture;
        texture.ReadPixels(new Rect(0, 0, texture.width, texture.height), 0, 0);
        return Enumerable.Range(0, texture.width * texture.height).Count(i => texture.GetPixel(i % texture.width, i / texture.width).a > 0);
    }

    [Fact]
    public void ToolDroppedAwayFromItsZoneGoesBack()
    {
        Start("Level1");
        Play("wait 13");
        var thermometer = Find("Thermometer");
        var home = thermometer.transform.position;
        Play("drag Thermometer Arm\nwait 1");
        // A drop on Arm instead of Armpit sends the thermometer back exactly to where it was, and
        // the tool is not finished.
        Assert.Equal(home, thermometer.transform.position);
        Assert.False(Find("Level").GetComponent<UIController>().isToolFinished("thermometer"));
    }

    [Fact]
    public void ToolFinishesInALevelWithoutButtonList()
    {
        Start("Level2");
        var level = Find("Level").GetComponent<UIController>();
        // Clearing the button list before play shows the tool can still finish without it.
        level.publicBtnListController = null;
        Play("wait 14\ndrag Uniform BodyZone\nwait 5");
        Assert.True(level.isToolFinished("uniform"));
    }

    [Fact]
    public void CombCountsRubsUpToItsRubCount()
    {
        Start("Level2");
        Play("wait 14\ndrag Uniform BodyZone\nwait 5\ndrag Comb HairZone\nwait 1");
        var level = Find("Level").GetComponent<UIController>();
        var comb = Find("Comb").GetComponent<HairRubTool>();
        int rubs = comb.getCount("HairZone");
        Assert.InRange(rubs, 1, comb.rubCount);
        // After one drag the count is between 1 and rubCount, and the tool is finished only if the
        // count has reached rubCount.
        Assert.Equal(rubs == comb.rubCount, level.isToolFinished("comb"));
        Play("drag Comb HairZone\nwait 1\ndrag Comb HairZone\nwait 1");
        // Two more drags leave the count at rubCount, not above it.
        Assert.Equal(comb.rubCount, comb.getCount("HairZone"));
        Assert.True(level.isToolFinished("comb"));
    }

    [Fact]
    public void LipGlossViewPaintsResetsAndCloses()
    {
        Start("Level2");
        Play("wait 14");
        // Opens the popup directly and counts its OnClose events.
        var view = Runner.Open("PopView/LipGlossView").GetComponent<LipGlossView>();
        int closes = 0;
        view.OnClose += v => closes++;
        Play("wait 1.5\nclick lip_color_2\nhold LipstickPaint 0.5");
        var painter = Find("LipstickPaint").GetComponent<RenderTexturePainter>();
        Assert.True(Painted(painter) > 0);
        Play("click btn_lip_reset\nwait 1");
        // Reset leaves no painted pixels at all.
        Assert.Equal(0, Painted(painter));
        Play("click btn_lip_close\nwait 1");
        // One close click raises OnClose exactly once.
        Assert.Equal(1, closes);
    }
}
