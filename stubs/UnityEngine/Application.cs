// Plain stand-in for the Unity engine: Application, Screen, Handheld, PlayerPrefs, Debug and
// Resources. What would leave the program (a URL, quitting, vibration) is recorded as an event.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, WindowsEditor }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Application
    {
        internal static readonly List<string> levels = new List<string>();
        /// <summary>
        /// This is Android unless something sets it, and it can be written here; in Unity it is
        /// read-only and reports the platform that is actually running.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void OpenURL(string url) { Engine.Record("OpenURL " + url); }
        public static void Quit() { Engine.Record("Quit"); }

        // No renderer: the screenshot is a blank image.
        public static void CaptureScreenshot(string filename, int superSize)
        {
            File.WriteAllBytes(filename, Resources.BlankPng);
            Engine.Record("CaptureScreenshot " + filename);
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 800;
        public static bool showCursor = true;
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Record("Vibrate"); }
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Engine.Record("StartActivityIndicator"); }
    }

    // Kept in memory for the process; Save writes nothing.
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
        public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing here; in Unity the line appears in the editor's Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Loads the placeholder art copied beside the program (Resources/NAME.png or .wav).
    public static class Resources
    {
        internal static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only whether the file exists and its name count here, and its contents are never
            // read, unlike Unity, which returns the asset itself.
            string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string name = Path.GetFileName(path);
            if (typeof(Texture).IsAssignableFrom(systemTypeInstance) && File.Exists(baseName + ".png"))
                return new Texture2D(1, 1) { name = name };
            if (systemTypeInstance == typeof(AudioClip) && File.Exists(baseName + ".wav"))
                return new AudioClip { name = name };
            return null;
        }
    }
}
