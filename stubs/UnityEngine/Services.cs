// Stand-in for Unity's Time, Input, PlayerPrefs (kept in a JSON file under
// Application.persistentDataPath), Debug, Application, Screen and WWW (local files only).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The host feeds time, keys, axes, taps and the pointer through internal members; Input.Clear
    /// drops keys and the tap but keeps axes and pointer. PlayerPrefs reads its JSON store on first
    /// use and again whenever persistentDataPath names another file.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        /// <summary>
        /// Fixed and read-only here; Unity's also starts at 0.02 but can be set.
        /// </summary>
        public static float fixedDeltaTime { get { return 0.02f; } }
    }

    public enum KeyCode { Space, LeftShift, RightShift, CapsLock }

    /// <summary>The host sets keys, axes and taps through Engine; a pressed key or a tap lasts one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static bool mouseDown;
        internal static Vector3 pointer;

        internal static void Clear()
        {
            keysDown.Clear();
            mouseDown = false;
        }

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }

        /// <summary>A tap from the host is the first button.</summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static Vector3 mousePosition { get { return pointer; } }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string storePath;

        static Store Current
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (store == null || path != storePath)
                {
                    storePath = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }

        /// <summary>
        /// Called from every setter, so each change goes to disk at once; Unity writes on quit or
        /// on a public PlayerPrefs.Save, which this stub lacks.
        /// </summary>
        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(storePath));
            File.WriteAllText(storePath, JsonSerializer.Serialize(store));
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Current.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Current.Strings.Remove(key);
            Current.Ints[key] = value;
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Current.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Current.Ints.Remove(key);
            Current.Strings[key] = value;
            Save();
        }

        public static bool HasKey(string key) { return Current.Ints.ContainsKey(key) || Current.Strings.ContainsKey(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine("Error: " + message); }

        public static void LogException(Exception exception) { Console.WriteLine(exception); }
    }

    public static class Application
    {
        /// <summary>Outside the checkout, so saves outlive a build; the host or a test may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ClawMachine");

        public static string streamingAssetsPath { get; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class Screen
    {
        public static int width { get { return 720; } }
        public static int height { get { return 1280; } }
    }

    /// <summary>Reads a local file at once; a missing one gives no bytes.</summary>
    public sealed class WWW
    {
        public readonly byte[] bytes = new byte[0];

        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) bytes = File.ReadAllBytes(path);
        }

        public bool isDone { get { return true; } }
    }
}
