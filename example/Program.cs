// The engine's part for the game: builds the manager scene (or, given "colision", the colision scene) in
// code, runs its frames and turns typed lines into button clicks, printing one line of what the screen
// shows after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

if (args.Length > 0 && args[0] == "colision") Scene.Colision();
else Scene.Manager();
string line;
while ((line = Console.ReadLine()) != null) Console.WriteLine(Scene.Type(line.Trim()));

public static class Scene
{
    public static readonly string[] lanes = { "up", "down", "left", "right" };
    public static Transform target;
    public static Transform[] prefabs;
    public static ParticleSystem[] particles;
    public static manager game;
    public static colision judge;
    public static instanciadorScript spawner;
    public static Instancer instancer;
    static Dictionary<string, object> fields;
    static Dictionary<string, Action> clicks;
    static Func<string> screen;

    /// <summary>The arrow prefabs, particles and materials, set on a script's public fields by name as a scene file would.
    /// The target stands at 1, above the 0 where baja stops an arrow, so that an arrow is late before it stops; the prefabs
    /// stand 5.5 above it, where the fall step level with it falls on a frame of 1/60 s.</summary>
    static GameObject Target(string name)
    {
        prefabs = lanes.Select(lane =>
        {
            var arrow = Engine.Prefab(new GameObject(lane));
            arrow.tag = lane;
            arrow.transform.position = new Vector3(0, 6.5f, 0);
            arrow.AddComponent<baja>();
            return arrow.transform;
        }).ToArray();
        particles = lanes.Select(lane =>
        {
            var particle = new GameObject(lane + "Particle");
            particle.AddComponent<Renderer>();
            return particle.AddComponent<ParticleSystem>();
        }).ToArray();
        fields = new Dictionary<string, object>
        {
            ["Flechaup"] = prefabs[0], ["Flechadown"] = prefabs[1], ["FlechaLeft"] = prefabs[2], ["FlechaRigh"] = prefabs[3],
            ["perfect"] = new Material("perfect"), ["good"] = new Material("good"), ["late"] = new Material("late"),
        };
        for (int i = 0; i < lanes.Length; i++) fields[particles[i].gameObject.name] = particles[i];
        target = new GameObject(name).transform;
        target.position = new Vector3(0, 1, 0);
        return target.gameObject;
    }

    static T Wire<T>(T script)
    {
        foreach (var field in typeof(T).GetFields())
            if (fields.TryGetValue(field.Name, out var value)) field.SetValue(script, value);
        return script;
    }

    public static void Manager()
    {
        var target = Target("target");
        var nene = new GameObject("nene");
        fields["nene"] = nene;
        fields["neneanim"] = nene.AddComponent<Animator>();
        foreach (var name in new[] { "powerbar", "powerbar2" }) fields[name] = new GameObject(name).AddComponent<Slider>();
        foreach (var name in new[] { "scoreText", "highscore" }) fields[name] = new GameObject(name).AddComponent<Text>();
        foreach (var name in new[] { "rola", "menu", "continuebutton" }) fields[name] = new GameObject(name);
        ((GameObject)fields["rola"]).SetActive(false);
        ((GameObject)fields["continuebutton"]).SetActive(false);
        fields["start"] = false;
        game = Wire(target.AddComponent<manager>());
        clicks = new Dictionary<string, Action>
        {
            ["start"] = game.startgame, ["left"] = game.LeftPressed, ["right"] = game.RightPressed, ["up"] = game.UpPressed,
            ["down"] = game.DownPressed, ["continue"] = game.continuar, ["board"] = game.tabla,
        };
        screen = () => $"score {game.scoreText.text} bars {game.powerbar.value}/{game.powerbar2.value} highscore {game.highscore.text}"
            + $" | menu {Shown(game.menu)} continue {Shown(game.continuebutton)} rola {Shown(game.rola)} | nene {game.neneanim.state} | "
            + Lanes(manager.upArrows, manager.downArrows, manager.leftArrows, manager.rightArrows);
        Engine.Frame(1 / 60f);
    }

    public static void Colision()
    {
        judge = Wire(Target("target").AddComponent<colision>());
        spawner = Wire(new GameObject("instanciador").AddComponent<instanciadorScript>());
        fields["prefabFlecha"] = prefabs[0];
        instancer = Wire(new GameObject("instancer").AddComponent<Instancer>());
        clicks = new Dictionary<string, Action>
        {
            ["left"] = judge.LeftPressed, ["right"] = judge.RightPressed, ["up"] = judge.UpPressed, ["down"] = judge.DownPressed,
        };
        screen = () => Lanes(colision.upArrows, colision.downArrows, colision.leftArrows, colision.rightArrows);
        Engine.Frame(1 / 60f);
    }

    static string Shown(GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";

    /// <summary>Each lane's oldest arrow's height above the target and the material on its particle.</summary>
    static string Lanes(params List<GameObject>[] arrows) => string.Join(" ", lanes.Select((lane, i) =>
        lane + ":" + (arrows[i].Count > 0 ? (arrows[i][0].transform.position.y - target.position.y).ToString("0.00", CultureInfo.InvariantCulture) : "-")
        + ":" + (particles[i].GetComponent<Renderer>().material?.name ?? "-")));

    /// <summary>A whole number N runs N frames of 1/60 s; a button's name clicks it.</summary>
    public static string Type(string line)
    {
        if (int.TryParse(line, out int frames))
            for (int i = 0; i < frames; i++) Engine.Frame(1 / 60f);
        else if (clicks.TryGetValue(line, out var click)) click();
        return screen();
    }
}
