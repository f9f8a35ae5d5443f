// Stand-in for the Unity engine: Time, Input, Screen, Application and PlayerPrefs.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }

        internal static void Reset() { time = 0; deltaTime = 0; timeScale = 1; fixedDeltaTime = 0.02f; frameCount = 0; }
    }

    public enum KeyCode { None, Return }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // Holds what the host fed in. Keys and buttons share one set of lower-case names; down and up
    // last one frame.
    public static class Input {
        internal static HashSet<string> down = new HashSet<string>(), held = new HashSet<string>(), up = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static SortedDictionary<int, Touch> touches = new SortedDictionary<int, Touch>();
        internal static Vector3 mouse;

        internal static void Reset() {
            down.Clear(); held.Clear(); up.Clear(); axes.Clear(); touches.Clear();
            mouse = Vector3.zero;
        }

        internal static void EndFrame() {
            down.Clear();
            up.Clear();
            foreach (Touch t in new List<Touch>(touches.Values)) {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.Remove(t.fingerId);
                else {
                    Touch still = t;
                    still.phase = TouchPhase.Stationary;
                    touches[t.fingerId] = still;
                }
            }
        }

        static string Key(string name) { return name.ToLowerInvariant(); }

        /// <summary>
        /// Any key name is accepted and simply tested against the fed-in set; Unity throws for a
        /// key name it doesn't know.
        /// </summary>
        public static bool GetKeyDown(string name) { return down.Contains(Key(name)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(Key(buttonName)); }
        public static bool GetButton(string buttonName) { return held.Contains(Key(buttonName)); }
        public static bool GetButtonUp(string buttonName) { return up.Contains(Key(buttonName)); }
        /// <summary>
        /// An axis that was never fed in reads 0 here; Unity throws for an axis not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return new List<Touch>(touches.Values)[index]; }
    }

    public sealed class Event {
        public static Event current { get; } = new Event();
        public bool shift { get { return Input.held.Contains("shift") || Input.held.Contains("leftshift"); } }
    }

    public static class Screen {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 720;
        public static bool showCursor { get; set; } = true;
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer, Android }

    public static class Application {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static string persistentDataPath { get; internal set; } = "data";

        public static void LoadLevel(int index) { World.pendingLoad = index; }
        public static void LoadLevel(string name) { World.pendingLoad = World.scenes.FindIndex(s => s.Key == name); }
        public static void Quit() { World.quit = true; }
    }

    // Kept in a plain text file in persistentDataPath, one "key<TAB>value" a line, written on every change.
    public static class PlayerPrefs {
        static Dictionary<string, int> values;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reset() { values = null; loadedFrom = null; }

        static Dictionary<string, int> Values() {
            if (values != null && loadedFrom == FilePath) return values;
            values = new Dictionary<string, int>();
            loadedFrom = FilePath;
            if (File.Exists(FilePath))
                foreach (string line in File.ReadAllLines(FilePath)) {
                    string[] parts = line.Split('\t');
                    if (parts.Length == 2 && int.TryParse(parts[1], out int v)) values[parts[0]] = v;
                }
            return values;
        }

        public static int GetInt(string key) { return Values().TryGetValue(key, out int v) ? v : 0; }
        public static bool HasKey(string key) { return Values().ContainsKey(key); }
        /// <summary>
        /// Every SetInt rewrites the whole file at once; Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetInt(string key, int value) {
            Values()[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, int> pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }
    }
}
