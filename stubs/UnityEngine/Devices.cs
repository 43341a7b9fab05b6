// Stand-in for the Unity engine's time, input, saved settings and devices. The host sets the input;
// devices print one line each as they act.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;
    }

    public enum KeyCode { Escape, JoystickButton7 }

    public enum TouchPhase { Began, Moved }

    public struct Touch
    {
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> Pressed = new HashSet<KeyCode>(), Down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
        static Vector2 Delta;
        static int TouchStart = -1; // the frame a finger came down, -1 with none

        // Down for the one frame after the press
        public static void Press(KeyCode key) => Pressed.Add(key);
        public static void SetAxis(string name, float value) => Axes[name] = value;

        // A finger down, moving so many pixels a frame
        public static void SetTouch(Vector2 delta)
        {
            Delta = delta;
            if (TouchStart < 0)
            {
                TouchStart = Time.frameCount + 1;
            }
        }

        public static void EndTouch() => TouchStart = -1;

        // Lets go of every key, axis and finger
        public static void Release()
        {
            Pressed.Clear();
            Axes.Clear();
            EndTouch();
        }

        internal static void NextFrame()
        {
            Down.Clear();
            Down.UnionWith(Pressed);
            Pressed.Clear();
        }

        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
        public static float GetAxis(string axisName) => Axes.TryGetValue(axisName, out float v) ? v : 0;
        public static int touchCount => TouchStart < 0 ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { deltaPosition = Delta, phase = Time.frameCount == TouchStart ? TouchPhase.Began : TouchPhase.Moved };
    }

    // Written to a file on every change, so the next start sees it
    public static class PlayerPrefs
    {
        static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly Dictionary<string, string> Values = File.Exists(FilePath) ? File.ReadLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

        // Each value keeps its type: a key read as another type is missing
        static string Get(string key, char type) => Values.TryGetValue(key, out string v) && v[0] == type ? v.Substring(2) : null;

        static void Set(string key, char type, string value)
        {
            Values[key] = type + ":" + value;
            Save();
        }

        static void Save() => File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));

        public static int GetInt(string key) => int.Parse(Get(key, 'i') ?? "0");
        public static float GetFloat(string key) => float.Parse(Get(key, 'f') ?? "0", CultureInfo.InvariantCulture);
        public static string GetString(string key) => Get(key, 's') ?? "";
        public static void SetInt(string key, int value) => Set(key, 'i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, 'f', value.ToString(CultureInfo.InvariantCulture));
        public static void SetString(string key, string value) => Set(key, 's', value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
    }

    public enum SystemLanguage { English, Portuguese, Unknown }

    public static class Application
    {
        public static event Action quitting;

        // From LANG
        public static SystemLanguage systemLanguage
        {
            get
            {
                string Lang = Environment.GetEnvironmentVariable("LANG") ?? "";
                return Lang.StartsWith("pt") ? SystemLanguage.Portuguese : Lang.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("vibrate");
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action Builder; // the host's scene builder

        // The running scene is dropped at the frame's end and built again
        public static void LoadScene(string sceneName) => Engine.Loading = true;
    }
}
