/*
 * Tests of the colision scene: each builds the scene through Scene.Colision, places or spawns
 * arrows in colision's four static lists, clicks lane buttons and runs frames, then checks the
 * lists, the particle materials and emit counts, and the console.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ColisionTests : GameTest
{
    static int Arrows => colisionLanes.Sum(lane => lane.Count);

    /// <summary>The colision scene with only the given scripts' objects left active, and no arrow yet.</summary>
    static void Only(params MonoBehaviour[] scripts)
    {
        // Engine.Frame sends no messages to an inactive object, so turning off the other scripts'
        // objects leaves only the chosen ones to spawn or judge.
        foreach (var script in new MonoBehaviour[] { Scene.judge, Scene.spawner, Scene.instancer }.Except(scripts))
            script.gameObject.SetActive(false);
        foreach (var lane in colisionLanes) lane.Clear();
    }

    [Fact]
    public void ColisionSpawnsAnArrowEveryFourSecondsAndLogsTheListSizes()
    {
        Scene.Colision();
        // Scene.Colision runs one frame itself, and one arrow is expected from that frame.
        Assert.Equal(1, Arrows);
        Scene.spawner.gameObject.SetActive(false);
        Scene.instancer.gameObject.SetActive(false);
        var sizes = $"{colision.leftArrows.Count}-{colision.upArrows.Count}-{colision.downArrows.Count}-{colision.rightArrows.Count}";
        Assert.Contains(sizes, Printed(() => Scene.Type("1")));
        // By 232 frames in all (about 3.9 s) the first arrow is expected to be gone. By 252 frames
        // (4.2 s), with only the judge left active, a new one is expected.
        Scene.Type("230");
        Assert.Equal(0, Arrows);
        Scene.Type("20");
        Assert.Equal(1, Arrows);
    }

    [Fact]
    public void TapsLevelWithTheTargetArePerfectAndWithinHalfGood()
    {
        Scene.Colision();
        // Heights 0, 0.5, -0.5 and 0.04 in the up, down, left and right lanes are expected to give
        // perfect, good, good and perfect.
        var arrows = new[] { Place(colisionLanes, 0, 0), Place(colisionLanes, 1, 0.5f), Place(colisionLanes, 2, -0.5f), Place(colisionLanes, 3, 0.04f) };
        foreach (var lane in Scene.lanes) Scene.Type(lane);
        Assert.All(arrows, arrow => Assert.DoesNotContain(arrow, colisionLanes.SelectMany(lane => lane)));
        Assert.Equal(new[] { "perfect", "good", "good", "perfect" }, Enumerable.Range(0, 4).Select(Material));
        Assert.All(Scene.particles, particle => Assert.Equal(1, particle.emitted));
    }

    [Fact]
    public void TapsWithNoArrowOrOutsideTheWindowChangeNothing()
    {
        Scene.Colision();
        Only(Scene.judge);
        Scene.Type("left");
        // An arrow 0.6 above and one 0.55 below lie outside the window, so both arrows stay and no
        // material is set.
        Place(colisionLanes, 0, 0.6f);
        Place(colisionLanes, 1, -0.55f);
        Scene.Type("up");
        Scene.Type("down");
        Assert.Equal(2, Arrows);
        Assert.All(Enumerable.Range(0, 4), lane => Assert.Null(Material(lane)));
    }

    [Fact]
    public void ALateArrowIsRemovedWithTheLateMaterial()
    {
        Scene.Colision();
        var late = Place(colisionLanes, 2, -0.7f);
        Scene.Type("2");
        Assert.DoesNotContain(late, colision.leftArrows);
        Assert.Equal("late", Material(2));
    }

    [Fact]
    public void InstanciadorFilesEachArrowInTheListOfItsTag()
    {
        Scene.Colision();
        Only(Scene.spawner);
        // 300 frames are 5 s, enough for at least one spawn.
        Scene.Type("300");
        Assert.True(Arrows >= 1);
        for (int i = 0; i < 4; i++) Assert.All(colisionLanes[i], arrow => Assert.Equal(Scene.lanes[i], arrow.tag));
    }

    [Fact]
    public void InstancerFilesItsPrefabByTagAndLogsTheLane()
    {
        Scene.Colision();
        Only(Scene.instancer);
        var log = Printed(() => Scene.Type("300"));
        Assert.NotEmpty(colision.upArrows);
        Assert.Equal(colision.upArrows.Count, Arrows);
        Assert.Contains("up", log.Split('\n').Select(line => line.Trim()));
    }

    [Fact]
    public void APrefabTaggedNoneOfTheFourIsFiledInNoList()
    {
        Scene.Colision();
        Only(Scene.instancer);
        var other = Engine.Prefab(new GameObject("other"));
        other.tag = "other";
        Scene.instancer.prefabFlecha = other.transform;
        Scene.Type("300");
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("other"));
        Assert.Equal(0, Arrows);
    }
}
