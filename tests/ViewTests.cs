/*
 * Tests of single view components, built in code without a scene. Each creates a GameObject, adds
 * the component, sets its fields and advances time with EngineHost.Frame or Run. The expected
 * positions, scales and angles give the worked numbers for stepping, show and hide, clamping,
 * scroll bounds, arrow direction and point-to-point walking.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ViewTests : GameTest
{
    [Fact]
    public void StepCollectStopsAtTheEndUnlessItRecycles()
    {
        var collect = new GameObject("steps").AddComponent<StepCollect>();
        collect.steps = Enumerable.Range(0, 3).Select(i => Kit.Make("step" + i, collect.transform)).ToArray();
        collect.steps[1].SetActive(false);
        collect.steps[2].SetActive(false);
        EngineHost.Frame();
        // Starting at step 0, two NextStep calls reach step 2. Only that step is active, and
        // IsOver is true.
        collect.NextStep();
        collect.NextStep();
        Assert.True(collect.IsOver());
        Assert.Equal(new[] { false, false, true }, collect.steps.Select(s => s.activeSelf));
        // Without recycling, stepping past either end stays put: two more NextStep calls keep step
        // 2. PrevStep gives step 1, and three more give step 0. Then NextStep gives step 1 and
        // another gives step 2.
        collect.NextStep();
        collect.NextStep();
        collect.PrevStep();
        Assert.Equal(collect.steps[1], collect.active);
        collect.PrevStep();
        collect.PrevStep();
        collect.PrevStep();
        collect.NextStep();
        Assert.Equal(collect.steps[1], collect.active);
        collect.NextStep();
        collect.isRecycle = true;
        // With isRecycle set, NextStep from step 2 wraps to step 0, and PrevStep from step 0 wraps
        // back to step 2.
        collect.NextStep();
        Assert.Equal(collect.steps[0], collect.active);
        collect.PrevStep();
        Assert.Equal(collect.steps[2], collect.active);
        Assert.Equal(new[] { false, false, true }, collect.steps.Select(s => s.activeSelf));
    }

    [Fact]
    public void PopViewClosedEarlyShowsAgainInItsPlace()
    {
        var popup = new GameObject("popup").AddComponent<PopView>();
        popup.show(new Vector3(4, 2, 0));
        EngineHost.Run(0.1f);
        // Hiding 0.1 s after show; one second later the popup is inactive.
        popup.hide();
        EngineHost.Run(1);
        Assert.False(popup.gameObject.activeSelf);
        popup.show(new Vector3(4, 2, 0));
        EngineHost.Run(1);
        // After showing again and waiting, the popup is expected at the origin at full scale,
        // whatever point was passed to show.
        Assert.Equal(Vector3.zero, popup.transform.position);
        Assert.Equal(Vector3.one, popup.transform.localScale);
    }

    [Fact]
    public void ProgressorClampsToItsBar()
    {
        var progressor = new GameObject("progress").AddComponent<Progressor>();
        progressor.progressBar = Kit.Make("bar", progressor.transform).transform;
        progressor.reset();
        // Reset empties the bar on x and leaves y and z at 1.
        Assert.Equal(new Vector3(0, 1, 1), progressor.progressBar.localScale);
        progressor.setProgress(150);
        EngineHost.Run(1);
        // 150 is over the range and clamps x to 1. In Vertical mode, -20 clamps y to 0.
        Assert.Equal(1, progressor.progressBar.localScale.x, 3);
        progressor.progressorType = Progressor.ProgressorType.Vertical;
        progressor.setProgress(-20);
        EngineHost.Run(1);
        Assert.Equal(0, progressor.progressBar.localScale.y, 3);
    }

    [Fact]
    public void ScrollMapKeepsTheContentWithinItsBounds()
    {
        var scroll = new GameObject("scroll").AddComponent<ScrollMap>();
        scroll.mapContent = Kit.Make("content", scroll.transform).AddComponent<RectTransform>();
        EngineHost.Frame();
        scroll.moveRight(false);
        // The expected positions put the content's limits at -768 and 768. centerTarget(-5000)
        // clamps to 768, and the animated moveToPage(1) settles at 0 within 1.1 s.
        Assert.Equal(-768, scroll.mapContent.position.x, 3);
        scroll.moveLeft(false);
        Assert.Equal(768, scroll.mapContent.position.x, 3);
        scroll.moveToPage(1, true);
        EngineHost.Run(1.1f);
        Assert.Equal(0, scroll.mapContent.position.x, 3);
        scroll.centerTarget(-5000, false);
        Assert.Equal(768, scroll.mapContent.position.x, 3);
    }

    [Fact]
    public void ToolTipsPointFromTheScreenEdgeTowardsTheTarget()
    {
        // A camera is set up first for the tips to be placed against.
        Kit.Camera();
        // Each call builds a new tip and returns its z rotation rounded to a whole degree, taken
        // mod 360.
        double Angle(Vector3 position)
        {
            var tip = new GameObject("tip").AddComponent<ToolTips>();
            tip.showIndicator(position, "zone");
            Assert.Equal("zone", tip.name);
            return System.Math.Round(tip.transform.rotation.eulerAngles.z) % 360;
        }
        // Targets off the four corners give the diagonals 225, 315, 135 and 45. A target straight
        // left gives 270, and the near points (-1, 1) and (1, 1) give 45 and 315.
        Assert.Equal(225, Angle(new Vector3(-6, 4, 0)));
        Assert.Equal(315, Angle(new Vector3(-6, -4, 0)));
        Assert.Equal(135, Angle(new Vector3(6, 4, 0)));
        Assert.Equal(45, Angle(new Vector3(6, -4, 0)));
        Assert.Equal(270, Angle(new Vector3(-6, 0, 0)));
        Assert.Equal(45, Angle(new Vector3(-1, 1, 0)));
        Assert.Equal(315, Angle(new Vector3(1, 1, 0)));
    }

    [Fact]
    public void CharacterIconWalksPointByPoint()
    {
        var icon = new GameObject("icon").AddComponent<CharacterIcon>();
        var points = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 2, 0) };
        icon.keyPoints = points;
        int ends = 0;
        icon.OnMoveEnd += () => ends++;
        icon.moveToIndex(0, true);
        icon.moveToIndex(2, false);
        // The first call places the icon on point 0. The walk to point 2 is still running after
        // 0.1 s and finished after 2 s more, with one OnMoveEnd.
        EngineHost.Run(0.1f);
        Assert.True(icon.Moving);
        EngineHost.Run(2);
        Assert.Equal(points[2], icon.transform.position);
        Assert.Equal(2, icon.CurrentIndex);
        Assert.Equal(1, ends);
        // Index 3 is past the three key points, so CurrentIndex stays at 2.
        icon.moveToIndex(3, true);
        Assert.Equal(2, icon.CurrentIndex);
    }
}
