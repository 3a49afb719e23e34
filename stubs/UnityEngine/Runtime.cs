// Stand-in for the Unity engine's Time, Debug, Input, PlayerPrefs, Application, Screen and GUI: fed and read by
// the host (see Host.cs); PlayerPrefs live in memory and Save writes them under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }

        /// <summary>
        /// Every clock moves only when the host calls this, so realtimeSinceStartup counts fed
        /// seconds, unlike Unity, where it follows the real clock.
        /// </summary>
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            realtimeSinceStartup += dt;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        /// <summary>
        /// The context is dropped here, unlike Unity, which uses it to highlight that object in the
        /// editor.
        /// </summary>
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Write(string.Format(format, args)); }
        public static void LogFormat(Object context, string format, params object[] args) { LogFormat(format, args); }
        public static void LogError(object message) { Error(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogErrorFormat(string format, params object[] args) { Error(string.Format(format, args)); }

        static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }

        static void Error(string line)
        {
            Host.Log.Add("Error: " + line);
            Console.Error.WriteLine("Error: " + line);
        }
    }

    public enum KeyCode { None = 0, Escape = 27, P = 112 }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Host.s_Keys.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return Host.s_Mouse.Contains(button); }
        public static int touchCount { get { return Host.s_Touches.Length; } }
        public static Touch[] touches { get { return Host.s_Touches.ToArray(); } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> s_Values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                {
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        s_Values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1), CultureInfo.InvariantCulture);
                    }
                }
                return s_Values;
            }
        }

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Forget() { s_Values = null; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values[key] = value; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => kv.Key + "=" + kv.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
        public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "persistent");
        public static bool runInBackground { get; set; }

        /// <summary>
        /// Only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size, unlike Unity, where width and height report the actual window.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class GUI
    {
        /// <summary>True in the frame in which the host clicked the button with this label.</summary>
        public static bool Button(Rect position, string text) { return Host.s_Clicks.Contains(text); }

        public static void Label(Rect position, string text) { Host.Labels.Add(text); }
    }

    public sealed class GUISkin : ScriptableObject
    {
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
