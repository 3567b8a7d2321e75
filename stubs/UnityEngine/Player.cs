// Stand-in for the Unity 4 engine (UnityEngine.dll): time, input set by the host, screen,
// application, resources, player prefs kept in a file, and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>One frame of the host is one fixed step of 1/60 s.</summary>
        public const float step = 1f / 60f;

        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        /// <summary>
        /// Always the fixed 1/60 s step, even before the first frame, whereas Unity measures the
        /// real time each frame took.
        /// </summary>
        public static float unscaledDeltaTime { get { return step; } }
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; internal set; }

        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; timeSinceLevelLoad = 0; }

        internal static void Advance()
        {
            // Each frame moves on by one fixed step times timeScale, whereas Unity scales the
            // measured frame time. With timeScale 0, no time passes in either.
            deltaTime = step * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
        }
    }

    public enum KeyCode { None, Backspace, Escape, Return, Space, S, F5 }

    public static class Input
    {
        static Vector3 pointer;
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static string typed = "";

        /// <summary>Pointer position in screen pixels, origin bottom left.</summary>
        public static Vector3 mousePosition { get { return pointer; } }
        /// <summary>
        /// Counts one touch while mouse button 0 is held, so a press doubles as a touch. In Unity a
        /// mouse press adds no touch.
        /// </summary>
        public static int touchCount { get { return held[0] ? 1 : 0; } }

        public static bool GetMouseButton(int button) { return held[button]; }
        public static bool GetMouseButtonDown(int button) { return down[button]; }
        public static bool GetMouseButtonUp(int button) { return up[button]; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // ---- host-facing calls; they hold for the next frame ----

        /// <summary>Moves the pointer to a point given in GUI pixels (origin top left).</summary>
        public static void SetPointer(float x, float guiY) { pointer = new Vector3(x, Screen.height - guiY, 0); }

        public static void Press(int button) { held[button] = true; down[button] = true; }
        public static void Release(int button) { if (held[button]) up[button] = true; held[button] = false; }
        /// <summary>A key for one frame; Backspace also types its character, as Unity's inputString has it.</summary>
        public static void Key(KeyCode key)
        {
            keys.Add(key);
            if (key == KeyCode.Backspace) typed += "\b";
        }
        public static void Type(string text) { typed += text; }

        internal static void EndFrame()
        {
            for (int i = 0; i < 3; i++) { down[i] = false; up[i] = false; }
            keys.Clear();
            typed = "";
        }

        internal static void Reset() { EndFrame(); for (int i = 0; i < 3; i++) held[i] = false; pointer = Vector3.zero; }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 800;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>
        /// Always false in this stub. Unity gives true when the game runs inside the editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Loads the level at the end of this frame.</summary>
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }
        public static void LoadLevel(string name) { Engine.RequestLevel(Engine.SceneIndex(name)); }

        /// <summary>
        /// Only writes the URL to the console, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.Load(path); }
        public static Object[] LoadAll(string path) { return Engine.LoadAll(path); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-" + Environment.MachineName.ToLowerInvariant();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Host-facing: the file the prefs are read from and saved to (none: kept in memory).</summary>
        public static void Open(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (path == null || !File.Exists(path)) return;
            foreach (KeyValuePair<string, JsonElement> kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
            {
                string kind = kv.Value[0].GetString();
                if (kind == "i") values[kv.Key] = kv.Value[1].GetInt32();
                else if (kind == "f") values[kv.Key] = kv.Value[1].GetSingle();
                else values[kv.Key] = kv.Value[1].GetString();
            }
        }

        public static void Save()
        {
            if (file == null) return;
            Dictionary<string, object[]> save = values.ToDictionary(v => v.Key,
                v => new object[] { v.Value is int ? "i" : v.Value is float ? "f" : "s", v.Value });
            File.WriteAllText(file, JsonSerializer.Serialize(save));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static float GetFloat(string key) { return GetFloat(key, 0); }
        public static string GetString(string key) { return GetString(key, ""); }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }
}
