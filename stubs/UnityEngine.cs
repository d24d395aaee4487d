// Stand-in for the Unity engine (namespace UnityEngine): only the members the scripts call, and Host.Frame,
// the host's part that runs one frame. Not Unity: no scenes, no rendering, one clock with no time scale.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which keeps the object across scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }
    }

    public class GameObject : Object
    {
        internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

        /// <summary>
        /// The name stays null here, unlike Unity, which names a new object "New Game Object".
        /// </summary>
        public GameObject() { Host.objects.Add(this); }

        // As in Unity, the component's Awake runs at once.
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            // Start is never called in this stub, unlike Unity, which calls it before the first
            // Update.
            T component = new T { gameObject = this };
            components.Add(component);
            Host.Call(component, "Awake");
            return component;
        }
    }

    public class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        // Runs the named IEnumerator method up to its first yield at once, as Unity does.
        public void StartCoroutine(string methodName, object value = null)
        {
            Host.Step(new Host.Coroutine { owner = this, name = methodName, routine = (IEnumerator)Host.Call(this, methodName, value) });
        }

        public void StopCoroutine(string methodName)
        {
            Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // The stand-in's clock has no time scale: real time and game time are the same.
    public class WaitForSecondsRealtime : WaitForSeconds
    {
        public WaitForSecondsRealtime(float time) : base(time) { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // Kept across launches in a small text file in the working folder, one "key=value" a line.
    public static class PlayerPrefs
    {
        const string FilePath = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(FilePath)
                ? File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Read().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static int touchCount { get { return Host.touches.Length; } }

        public static Touch GetTouch(int index) { return Host.touches[index]; }
    }

    // The host's part (the example and the tests play it): Frame runs one frame.
    public static class Host
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public double resumeAt;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Queue<string[]> messages = new Queue<string[]>();
        internal static Touch[] touches = new Touch[0];
        static double time;

        // Moves the clock on by the seconds given, with these touches on the screen; delivers the queued
        // UnitySendMessage messages, each to the newest object of its name, as Unity finds one; goes on with the
        // coroutines whose wait is over.
        public static void Frame(float seconds, params Touch[] frameTouches)
        {
            time += seconds;
            touches = frameTouches;
            for (int n = messages.Count; n > 0; n--)
            {
                string[] m = messages.Dequeue();
                GameObject target = objects.LastOrDefault(o => o.name == m[0]);
                if (target != null)
                    foreach (MonoBehaviour c in target.components.ToList())
                        Call(c, m[1], m[2]);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (coroutines.Contains(c) && time >= c.resumeAt)
                    Step(c);
        }

        internal static void SendMessage(string objectName, string methodName, string message)
        {
            messages.Enqueue(new[] { objectName, methodName, message });
        }

        internal static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                coroutines.Remove(c);
                return;
            }
            c.resumeAt = time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            if (!coroutines.Contains(c))
                coroutines.Add(c);
        }

        // Calls a component's method by name, public or not, with no argument or the one given, as Unity does.
        internal static object Call(MonoBehaviour target, string methodName, object value = null)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

// The scripts import this namespace; they use none of its types.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
