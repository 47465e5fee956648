// A stand-in for the Unity engine: only the members that the scene's scripts call, each doing its
// plain part, and EngineLoop, which runs the frames as Unity would.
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
        readonly List<Component> components = new();

        public GameObject(string name) => this.name = name;
        public bool activeSelf { get; private set; } = true;
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                EngineLoop.Add(behaviour);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
        public static void print(object message) => Console.WriteLine(message);
        public void Invoke(string methodName, float time) => EngineLoop.Queue(this, methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineLoop.Queue(this, methodName, time, repeatRate);
    }

    public class Camera : Component
    {
        public static Camera main { get; private set; }
        public float aspect;
        public Camera() => main = this;
    }

    public class Sprite : Object { }

    public class Animator : Component
    {
        public string playing { get; private set; } // not in Unity: the state last played
        public void Play(string stateName) => playing = stateName;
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
        public static string loadedLevelName; // asked for; the host loads it
        public static void LoadLevel(string name) => loadedLevelName = name;
    }

    public enum KeyCode { G, P, W }

    public static class Input
    {
        internal static KeyCode[] down;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new();

        public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    // Not in Unity: Awake runs when a behaviour is added; a Frame runs Start before a behaviour's first
    // Update, Update if enabled, then lets scaled time pass and makes the Invoke calls that fall due.
    public static class EngineLoop
    {
        static readonly List<MonoBehaviour> behaviours = new();
        static readonly HashSet<MonoBehaviour> started = new();
        static readonly List<(MonoBehaviour target, string method, decimal due, decimal repeat)> calls = new();
        static decimal now; // scaled seconds; decimal keeps 0.1 s frames exact

        internal static void Add(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            Send(behaviour, "Awake");
        }

        internal static void Queue(MonoBehaviour target, string method, float time, float repeat)
        {
            calls.Add((target, method, now + (decimal)time, (decimal)repeat));
        }

        // Runs one frame of the given length, with the given keys down in it.
        public static void Frame(float seconds, params KeyCode[] keys)
        {
            Input.down = keys;
            var running = behaviours.ToArray();
            foreach (var behaviour in running.Where(started.Add))
                Send(behaviour, "Start");
            foreach (var behaviour in running.Where(behaviour => behaviour.enabled))
                Send(behaviour, "Update");

            now += (decimal)(seconds * Time.timeScale);
            foreach (var call in calls.Where(call => call.due <= now).ToArray())
            {
                calls.Remove(call);
                if (call.repeat > 0)
                    calls.Add((call.target, call.method, call.due + call.repeat, call.repeat));
                Send(call.target, call.method);
            }
        }

        // Drops the running scene and the load asked for, as loading a scene does.
        public static void Clear()
        {
            Application.loadedLevelName = null;
            behaviours.Clear();
            started.Clear();
            calls.Clear();
        }

        static void Send(MonoBehaviour target, string method)
        {
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, null);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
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
        public void SetNativeSize() { } // nothing is drawn here
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new();
    }
}
