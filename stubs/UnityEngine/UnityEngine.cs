// A stand-in for the Unity engine, which no registry serves: only the members that the scene's
// scripts call, each doing its plain part, and EngineLoop, which runs the frames as Unity would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public GameObject(string name) { this.name = name; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            EngineLoop.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) { Console.WriteLine(message); }

        public void Invoke(string methodName, float time) { EngineLoop.Queue(this, methodName, time, 0); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineLoop.Queue(this, methodName, time, repeatRate);
        }
    }

    public class Camera : Component
    {
        public static Camera main { get; private set; }
        public float aspect;

        public Camera() { main = this; }
    }

    public class Sprite : Object { }

    public class Animator : Component
    {
        // Not in Unity: the state last played, so that a host can show it.
        public string playing { get; private set; }

        public void Play(string stateName) { playing = stateName; }
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static bool pause;
        public static float volume = 1;
    }

    public static class Application
    {
        // The scene that LoadLevel last asked for, until EngineLoop.Clear drops the running scene;
        // the host does the load.
        public static string loadedLevelName;

        public static void LoadLevel(string name) { loadedLevelName = name; }
    }

    public enum KeyCode { G, P, W }

    public static class Input
    {
        internal static KeyCode[] down = new KeyCode[0];

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out var value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static void DeleteAll() { ints.Clear(); }
    }

    /// <summary>
    /// Not in Unity: the engine's part. Awake runs when a behaviour is added; each Frame runs Start
    /// before a behaviour's first Update, Update, then lets the scaled time pass and makes the
    /// calls queued by Invoke and InvokeRepeating that fall due, so none fire while timeScale is 0.
    /// </summary>
    public static class EngineLoop
    {
        class Call
        {
            public MonoBehaviour target;
            public string method;
            public decimal due, repeat;
        }

        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<Call> calls = new List<Call>();
        static decimal now; // scaled seconds; decimal keeps 0.1 s frames exact

        internal static void Add(Component component)
        {
            if (component is MonoBehaviour behaviour)
            {
                behaviours.Add(behaviour);
                Send(behaviour, "Awake");
            }
        }

        internal static void Queue(MonoBehaviour target, string method, float time, float repeat)
        {
            calls.Add(new Call { target = target, method = method, due = now + (decimal)time, repeat = (decimal)repeat });
        }

        /// <summary>Runs one frame of the given length, with the given keys down in it.</summary>
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Input.down = keys;
            var running = behaviours.ToArray();
            foreach (var behaviour in running.Where(started.Add))
                Send(behaviour, "Start");
            foreach (var behaviour in running)
                Send(behaviour, "Update");
            Input.down = new KeyCode[0];

            now += (decimal)(seconds * Time.timeScale);
            foreach (var call in calls.Where(call => call.due <= now).ToArray())
            {
                if (call.repeat > 0)
                    call.due += call.repeat;
                else
                    calls.Remove(call);
                Send(call.target, call.method);
            }
        }

        /// <summary>Drops the running scene's behaviours, queued calls and asked-for load, as loading a scene does.</summary>
        public static void Clear()
        {
            Application.loadedLevelName = null;
            behaviours.Clear();
            started.Clear();
            calls.Clear();
        }

        static void Send(MonoBehaviour target, string method)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            target.GetType().GetMethod(method, flags, Type.EmptyTypes)?.Invoke(target, null);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) { calls += call; }

        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;

        // Sizes the image to its sprite; this stand-in draws nothing, so there is no size to set.
        public void SetNativeSize() { }
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}
