// Stand-in for the Unity engine's static services (Time, PlayerPrefs, Input, Application, Debug,
// Gizmos): a plain stand-in. PlayerPrefs is an in-memory dictionary, Debug.Log writes a line to
// standard output, OpenURL and Quit log what they would do, and Gizmos (editor drawing) do nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;

        /// <summary>The frame's real step times timeScale (the fixed step inside FixedUpdate).</summary>
        public static float deltaTime { get; internal set; }

        public static float time
        {
            get { return (float)EngineHost.time; }
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return EngineHost.IsHeld(key);
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return EngineHost.loadedLevel; }
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }
}
