// Stand-in for the Unity engine (UnityEngine), which these machines lack: only the members that src/,
// example/ and tests/ call, a plain scene, and Engine.Frame in place of the engine's frame loop.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>An active copy in the scene, with the original's tag, position and components.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            // The copy is always active, even when the original is inactive, while Unity's
            // Instantiate keeps the original's active state.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.components.Clear();
            foreach (var component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        /// <summary>Takes an object out of the scene: its behaviours get no more messages and its invokes stop.</summary>
        public static void Destroy(Object obj)
        {
            // Removal happens at once, so a destroyed object gets no later message in the same
            // frame, while Unity waits until the current update loop ends; passing a component
            // here removes nothing, where Unity removes that component.
            Engine.scene.Remove(obj as GameObject);
            Engine.invokes.RemoveAll(i => i.target.gameObject == obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>A GameObject made with a name is in the scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public GameObject gameObject => this;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that no object uses gives an empty array here, while Unity throws for a tag that
        /// is not defined in its tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position { get; set; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class MonoBehaviour : Component
    {
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Invoke { target = this, method = methodName, next = Engine.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) =>
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
    }

    /// <summary>The engine's part: the scene and the frame loop that calls the behaviours' messages by name.</summary>
    public static class Engine
    {
        public const float fixedStep = 0.02f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        internal static double time, fixedTime;

        internal class Invoke { public MonoBehaviour target; public string method; public double next, rate; }

        /// <summary>Takes an object out of the scene, as a prefab: no messages, not found, never destroyed.</summary>
        public static GameObject Prefab(GameObject gameObject)
        {
            scene.Remove(gameObject);
            return gameObject;
        }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Frame(float length)
        {
            time += length;
            foreach (var behaviour in Behaviours(false))
                if (started.Add(behaviour)) Send(behaviour, "Start");
            Time.deltaTime = fixedStep;
            for (; fixedTime + fixedStep <= time; fixedTime += fixedStep)
                foreach (var behaviour in Behaviours(true)) Send(behaviour, "FixedUpdate");
            Time.deltaTime = length;
            foreach (var behaviour in Behaviours(true)) Send(behaviour, "Update");
            foreach (var invoke in invokes.ToList())
                for (; invokes.Contains(invoke) && invoke.next <= time; invoke.next += invoke.rate) Send(invoke.target, invoke.method);
            foreach (var behaviour in Behaviours(true)) Send(behaviour, "LateUpdate");
        }

        /// <summary>A new start of the program: an empty scene at time 0, signed out, no ad loaded.</summary>
        public static void Reset()
        {
            scene.Clear();
            invokes.Clear();
            started.Clear();
            time = fixedTime = 0;
            Social.localUser = new LocalUser();
            Social.leaderboards.Clear();
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }

        static List<MonoBehaviour> Behaviours(bool startedOnly) => scene.Where(o => o.activeSelf)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !startedOnly || started.Contains(b)).ToList();

        static void Send(MonoBehaviour behaviour, string message)
        {
            if (!scene.Contains(behaviour.gameObject) || !behaviour.gameObject.activeSelf) return;
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int min, int max) => generator.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * generator.Next(0x1000001) / 0x1000000;
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class ParticleSystem : Component
    {
        public int emitted;
        /// <summary>
        /// Only counts the particles asked for; no particle is made.
        /// </summary>
        public void Emit(int count) => emitted += count;
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class Animator : Component
    {
        public string state;
        /// <summary>
        /// Records the state name only; layer and normalizedTime are ignored, and no animation
        /// runs.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;
    }

    /// <summary>Kept in playerprefs.txt in the working folder, one key=value a line, so that it survives a restart.</summary>
    public static class PlayerPrefs
    {
        const string path = "playerprefs.txt";

        static Dictionary<string, float> Load() => File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1], CultureInfo.InvariantCulture))
            : new Dictionary<string, float>();

        /// <summary>
        /// The file is read again on every call, while Unity keeps PlayerPrefs in memory and writes
        /// them to its own platform store.
        /// </summary>
        public static float GetFloat(string key) => Load().TryGetValue(key, out var value) ? value : 0;

        public static void SetFloat(string key, float value)
        {
            var values = Load();
            values[key] = value;
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value.ToString("R", CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>A plain sign-in and leaderboard stand-in; PLAY_GAMES_SIGNIN=decline makes the player cancel the sign-in.</summary>
    public static class Social
    {
        public static LocalUser localUser { get; internal set; } = new LocalUser();
        internal static readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();

        /// <summary>Keeps, while signed in, the best score for each leaderboard id.</summary>
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (localUser.authenticated && (!leaderboards.TryGetValue(board, out var best) || score > best))
                leaderboards[board] = score;
            callback(localUser.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            foreach (var board in leaderboards) Console.WriteLine("leaderboard " + board.Key + ": " + board.Value);
        }
    }

    public class LocalUser
    {
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = Environment.GetEnvironmentVariable("PLAY_GAMES_SIGNIN") != "decline";
            callback(authenticated);
        }
    }
}
