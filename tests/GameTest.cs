/*
 * Base for the scene tests: its constructor puts back the state a fresh program start would have,
 * and its helpers put arrows straight into the scripts' static lane lists, click lanes, read
 * private fields and capture console output.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Each test starts the program anew: an empty scene, no saved record, empty arrow lists.</summary>
public abstract class GameTest
{
    /// <summary>
    /// These hold the very lists in the scripts' static fields, so clearing them here or in a test
    /// empties the game's lanes.
    /// </summary>
    protected static readonly List<GameObject>[] managerLanes = { manager.upArrows, manager.downArrows, manager.leftArrows, manager.rightArrows };
    protected static readonly List<GameObject>[] colisionLanes = { colision.upArrows, colision.downArrows, colision.leftArrows, colision.rightArrows };

    protected GameTest()
    {
        Engine.Reset();
        // The saved record and the two variables the stubs read would otherwise carry over from
        // the test before, because Engine.Reset clears neither.
        File.Delete("playerprefs.txt");
        Environment.SetEnvironmentVariable("PLAY_GAMES_SIGNIN", null);
        Environment.SetEnvironmentVariable("REWARDED_VIDEO", null);
        foreach (var lane in managerLanes.Concat(colisionLanes)) lane.Clear();
    }

    /// <summary>Puts a copy of the lane's prefab at the given height above the target as that lane's oldest arrow.</summary>
    protected static GameObject Place(List<GameObject>[] lanes, int lane, float height)
    {
        var arrow = UnityEngine.Object.Instantiate(Scene.prefabs[lane].gameObject);
        arrow.transform.position = new Vector3(0, Scene.target.position.y + height, 0);
        // The arrow is inserted at index 0, which Lanes and the tests treat as the lane's oldest
        // arrow.
        lanes[lane].Insert(0, arrow);
        return arrow;
    }

    protected static void Tap(List<GameObject>[] lanes, int lane, float height)
    {
        Place(lanes, lane, height);
        Scene.Type(Scene.lanes[lane]);
    }

    protected static T Private<T>(object script, string name) =>
        (T)script.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(script);

    protected static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        // The finally puts the console back even when the action throws.
        try { action(); } finally { Console.SetOut(console); }
        return printed.ToString();
    }

    protected static string Material(int lane) => Scene.particles[lane].GetComponent<Renderer>().material?.name;
}
