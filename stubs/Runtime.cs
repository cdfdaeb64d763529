// Stand-in for the Unity engine's static services: Time, Application, PlayerPrefs (kept in memory),
// Input (plain state that the host sets), Debug (standard output), Screen, GUI, Gizmos and the
// AddComponentMenu attribute. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double elapsed;
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)elapsed; } }
    }

    public enum RuntimePlatform { WindowsEditor = 7, Android = 11 }

    public static class Application
    {
        internal static bool loading;
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static string loadedLevelName { get; private set; } = "";

        // No scene files: at the end of the frame, every object that DontDestroyOnLoad does not
        // keep is destroyed, and the host builds the named scene.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            loading = true;
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
        public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public static class Input
    {
        public static readonly HashSet<string> keysHeld = new HashSet<string>();
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static Vector3 mousePosition;
        public static bool mouseButtonDown;

        public static bool GetKey(string name) { return keysHeld.Contains(name); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class GUI
    {
        // True when the mouse button is down this frame inside the button.
        public static bool Button(Rect position, string text) { return Input.mouseButtonDown && position.Contains(Input.mousePosition); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { Debug.Log("Gizmo sphere at " + center + ", radius " + radius); }
        public static void DrawCube(Vector3 center, Vector3 size) { Debug.Log("Gizmo cube at " + center + ", size " + size); }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
