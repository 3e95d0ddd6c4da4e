/*
 * Checks helper services through the test scene: the bonus sequence generator and its evaluator,
 * camera following, and gizmo drawing of the difficulty curve. BouncingValue is tested on its own,
 * without a scene.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ToolsTests
{
    [Fact]
    public void Bonus_markers_have_no_two_neighbours_alike_and_intervals_from_min_below_max()
    {
        Scene scene = TestScene.Start();
        BonusService bonus = Collector.BonusComponent;
        Assert.Same(scene.bonus, bonus);

        // 300 Generate runs sample the random sequence. The wrap-around index also compares the
        // last marker with the first, while types must lie in 0 to 2 and intervals in 5 to 14.
        for (int run = 0; run < 300; run++)
        {
            bonus.Generate();
            Assert.Equal(BonusService.MAX_GENERATED_SEQUENCES, bonus.sequence.Length);
            for (int i = 0; i < bonus.sequence.Length; i++)
            {
                BonusService.BonusMarker next = bonus.sequence[(i + 1) % bonus.sequence.Length];
                Assert.NotEqual(bonus.sequence[i].type, next.type);
                Assert.InRange(bonus.sequence[i].type, 0, 2);
                Assert.InRange(bonus.sequence[i].interval, 5, 14);
            }
        }
    }

    [Fact]
    public void Evaluate_returns_each_type_when_its_interval_is_reached_and_cycles()
    {
        TestScene.Start();
        BonusService bonus = Collector.BonusComponent;
        List<int> expected = new List<int>();
        // Builds the expected results: -1 for each call before a marker's interval ends, then its
        // type. An interval of 5 gives four -1s and then the type. The extra first marker after
        // the full sequence shows Evaluate cycling back.
        foreach (BonusService.BonusMarker marker in bonus.sequence.Concat(bonus.sequence.Take(1)))
        {
            expected.AddRange(Enumerable.Repeat(-1, marker.interval - 1));
            expected.Add(marker.type);
        }

        Assert.Equal(expected, expected.Select(_ => bonus.Evaluate()));
    }

    [Fact]
    public void A_bouncing_value_turns_at_its_thresholds_waits_and_calls_its_function()
    {
        int turns = 0;
        BouncingValue value = new BouncingValue(0, 0, 3);
        value.function = () => turns++;
        // Starting at 0 with thresholds 0 and 3, the value climbs to 3, turns, falls to 0 and
        // turns again. The function runs at each turn, so seven steps give 2 turns.
        Assert.Equal(new[] { 1, 2, 3, 2, 1, 0, 1 }, Enumerable.Range(0, 7).Select(_ => value.Bouncing()));
        Assert.Equal(2, turns);

        // With the two extra arguments, each threshold is held for three results before the value
        // moves on.
        value = new BouncingValue(0, -1, 1, 1, 2);
        Assert.Equal(new[] { 1, 1, 1, 0, -1, -1, -1, 0 }, Enumerable.Range(0, 8).Select(_ => value.Bouncing()));
    }

    [Fact]
    public void A_low_threshold_stays_as_given_below_the_high_one_and_else_goes_under_it()
    {
        BouncingValue value = new BouncingValue(0, -5, -2);
        Assert.Equal(-5, value.LowThreshold);
        Assert.Equal(-2, value.HighThreshold);

        // A low threshold of 5, above the high 3, becomes 3 - 1 = 2.
        value = new BouncingValue(0, 5, 3);
        Assert.Equal(2, value.LowThreshold);
        Assert.Equal(3, value.HighThreshold);
    }

    [Fact]
    public void The_camera_follows_its_shaker_and_the_pause_mesh_sorts_near()
    {
        Scene scene = TestScene.Start();

        // A shaker at (0.5, -0.25) puts the gameplay camera at that offset from x 100, z -10 after
        // one frame.
        scene.cameraControl.shaker.transform.position = new Vector3(0.5f, -0.25f, 0);
        EngineLoop.Frame();

        Assert.Equal("(100.50, -0.25, -10.00)", scene.game.GameplayCamera.transform.position.ToString());
        Assert.Equal("Near", scene.cameraControl.pauseNinepointRectMesh.sortingLayerName);
    }

    [Fact]
    public void The_difficulty_curve_draws_its_axes_curve_timeline_and_threshold()
    {
        Scene scene = TestScene.Start();

        string drawn = TestScene.Output(EngineLoop.DrawGizmos);

        // Six gray lines from x 2 draw the axes and 25 yellow spheres draw the curve. The black
        // line is the timeline at x -1.64, where the text sits, and the red line is the threshold
        // at y 1.8.
        Assert.Equal(6, Regex.Matches(drawn, @"\[gizmo\] gray line \(2\.00").Count);
        Assert.Equal(25, Regex.Matches(drawn, @"\[gizmo\] yellow sphere").Count);
        Assert.Contains("[gizmo] yellow sphere (-2.00, 0.60, 0.00)", drawn);
        Assert.Contains("[gizmo] black line (-1.64, 0.00, 0.00) (-1.64, 3.00, 0.00)", drawn);
        Assert.Contains("[gizmo] red line (2.00, 1.80, 0.00) (-2.00, 1.80, 0.00)", drawn);
        Assert.Equal(-1.64f, scene.gameParams.diffText.transform.position.x, 3);
        Assert.StartsWith("1.079", scene.gameParams.diffText.text);
    }
}
