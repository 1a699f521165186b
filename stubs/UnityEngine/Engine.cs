// A stand-in for the Unity engine, not the engine itself: its player loop (scene loads, messages,
// coroutines, triggers) and the static services that the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game as the engine's player does: the start hands it the scenes and the frames.
    /// </summary>
    public static class Engine
    {
        internal static (string name, Action build)[] scenes;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static double time;
        static int next;
        static List<(MonoBehaviour owner, IEnumerator routine, double until)> routines;
        static HashSet<(Collider2D, Collider2D)> touching;

        /// <summary>
        /// True once the game has called Application.Quit.
        /// </summary>
        public static bool quitting { get; internal set; }

        /// <summary>
        /// Starts afresh, with these scenes by build index, and loads scene 0.
        /// </summary>
        public static void Boot(params (string name, Action build)[] sceneList)
        {
            scenes = sceneList;
            objects.Clear();
            routines = new List<(MonoBehaviour, IEnumerator, double)>();
            touching = new HashSet<(Collider2D, Collider2D)>();
            quitting = false;
            time = 0;
            Time.deltaTime = 0;
            Load(0);
        }

        /// <summary>
        /// One frame of dt seconds; button is the mouse button pressed down in it, or -1.
        /// </summary>
        public static void Frame(float dt, int button = -1)
        {
            Time.deltaTime = dt;
            time += dt;
            Input.down = button;
            // Routines started in this frame go on from the next one.
            var due = routines;
            routines = new List<(MonoBehaviour, IEnumerator, double)>();
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var b in live.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            Touch();
            foreach (var b in live.Where(b => !b.destroyed))
            {
                Send(b, "Update");
            }
            foreach (var r in due.Where(r => !r.owner.destroyed))
            {
                if (time < r.until) routines.Add(r);
                else Run(r.owner, r.routine);
            }
            Input.down = -1;
            if (next >= 0) Load(next);
        }

        /// <summary>
        /// Unloads all that DontDestroyOnLoad does not keep, builds the scene, then wakes it.
        /// </summary>
        static void Load(int index)
        {
            next = -1;
            foreach (var o in objects.Where(o => !o.Kept).ToList())
            {
                objects.Remove(o);
                o.components.ForEach(c => c.destroyed = true);
            }
            int old = objects.Count;
            Application.loadedLevel = index;
            scenes[index].build();
            foreach (var o in objects.Skip(old).Where(o => o.transform.parent == null && o.activeSelf).ToList())
            {
                o.Enable();
            }
        }

        internal static void LoadAtEndOfFrame(int index)
        {
            next = index;
        }

        /// <summary>
        /// Calls the message by name, private ones included; an exception is printed and play goes on.
        /// </summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            var m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Runs a coroutine to its next yield and keeps it until that yield is due.
        /// </summary>
        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext()) return;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return;
            }
            var wait = routine.Current as WaitForSeconds;
            routines.Add((owner, routine, wait == null ? 0 : time + wait.seconds));
        }

        /// <summary>
        /// Sends OnTriggerEnter2D to both objects of each pair of circles that has begun to overlap.
        /// </summary>
        static void Touch()
        {
            var circles = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components)
                .OfType<CircleCollider2D>().Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < circles.Count; i++)
            {
                for (int j = i + 1; j < circles.Count; j++)
                {
                    CircleCollider2D a = circles[i], b = circles[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    float r = a.radius * a.transform.Scale + b.radius * b.transform.Scale;
                    if (d.x * d.x + d.y * d.y < r * r && now.Add((a, b)) && !touching.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider2D c, Collider2D other)
        {
            foreach (var b in c.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, "OnTriggerEnter2D", other);
            }
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.LoadAtEndOfFrame(index);
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadAtEndOfFrame(Array.FindIndex(Engine.scenes, s => s.name == name));
        }

        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        internal static int down = -1;

        public static bool GetMouseButtonDown(int button)
        {
            return button == down;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Saved ints, kept as key=value lines in a plain text file, so they outlive the program.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Where the prefs are saved.
        /// </summary>
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, string> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                : new Dictionary<string, string>();
        }

        public static bool HasKey(string key)
        {
            return Read().ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Read().TryGetValue(key, out var value) ? int.Parse(value) : 0;
        }

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString();
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// An attribute only: there is no edit mode here.
    /// </summary>
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
