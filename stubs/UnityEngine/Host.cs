// Stand-in for the Unity engine: the host-only surface. The console start and the tests use it to do
// the engine's part (scenes, prefabs, frames, input, the screen); the game's scripts never call it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {
    public static class Host {
        static readonly HashSet<string> releaseNext = new HashSet<string>();

        public static void Reset() {
            World.Reset();
            Time.Reset();
            Input.Reset();
            GUI.Reset();
            Physics.Reset();
            PlayerPrefs.Reset();
            Random.InitState(0);
            releaseNext.Clear();
            Screen.width = 1280;
            Screen.height = 720;
            Screen.showCursor = true;
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.persistentDataPath = "data";
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
        }

        // Scenes are registered in build order; a scene's builder makes its objects with new GameObject.
        public static void AddScene(string name, Action build) { World.scenes.Add(new KeyValuePair<string, Action>(name, build)); }

        // Objects made inside build are prefabs: outside the scene, found by no Find, sent no messages.
        public static GameObject Prefab(string name, Action<GameObject> build) {
            World.prefabDepth++;
            try {
                GameObject go = new GameObject(name);
                build(go);
                return go;
            } finally {
                World.prefabDepth--;
            }
        }

        public static GameObject Child(GameObject parent, string name) {
            GameObject go = new GameObject(name);
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            return go;
        }

        public static void Clip(Animation animation, string name, float length, bool isDefault) {
            animation[name].clipLength = length;
            if (isDefault) animation.defaultClip = name;
        }
        public static void MapState(Animator animator, string parameter, string state) {
            animator.map.Add(new KeyValuePair<string, string>(parameter, state));
        }

        public static RuntimePlatform Platform { get { return Application.platform; } set { Application.platform = value; } }
        // As on a device, the data folder exists before the game starts.
        public static string DataPath { get { return Application.persistentDataPath; } set { Directory.CreateDirectory(value); Application.persistentDataPath = value; } }
        public static void SetScreenSize(int width, int height) { Screen.width = width; Screen.height = height; }

        public static void Load(string scene) { Application.LoadLevel(scene); }
        public static void Frame() { World.Frame(); ReleaseKeys(); }
        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / World.FrameTime); i > 0 && !HasQuit; i--) Frame();
        }
        public static bool HasQuit { get { return World.quit; } }

        // Input takes effect in the next frame.
        public static void Key(string name) { Hold(name); releaseNext.Add(name.ToLowerInvariant()); }
        public static void Hold(string name) { Input.down.Add(name.ToLowerInvariant()); Input.held.Add(name.ToLowerInvariant()); }
        public static void Release(string name) { Input.held.Remove(name.ToLowerInvariant()); Input.up.Add(name.ToLowerInvariant()); }
        public static void Mouse(float x, float y) { Input.mouse = new Vector3(x, y, 0); }
        public static void Click(float x, float y) { GUI.click = new Vector2(x, y); }
        public static void Axis(string name, float value) { Input.axes[name] = value; }
        public static void Touch(int finger, TouchPhase phase, float x, float y) {
            Input.touches[finger] = new Touch { fingerId = finger, phase = phase, position = new Vector2(x, y) };
        }

        static void ReleaseKeys() {
            foreach (string name in releaseNext) Release(name);
            releaseNext.Clear();
        }

        public static IReadOnlyList<GuiControl> Controls { get { return GUI.drawn; } }

        public struct Seen {
            public GameObject gameObject;
            public string path;
            public Vector3 screenPoint;
            public string text;
        }

        public static string PathOf(GameObject go) {
            return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
        }

        // Every object with an enabled renderer or a collider in the main camera's view, with the
        // screen point (origin bottom left) of its collider's centre, else of its position.
        public static List<Seen> ObjectsInView() {
            List<Seen> seen = new List<Seen>();
            Camera cam = Camera.main;
            if (cam == null) return seen;
            foreach (GameObject go in World.objects) {
                Collider col = go.GetComponent<Collider>();
                Renderer ren = go.GetComponent<Renderer>();
                if (col == null && (ren == null || !ren.enabled)) continue;
                Vector3 p = cam.WorldToScreenPoint(col != null ? col.bounds.center : go.transform.position);
                if (p.z < cam.nearClipPlane || p.x < 0 || p.y < 0 || p.x > Screen.width || p.y > Screen.height) continue;
                TextMesh mesh = go.GetComponent<TextMesh>();
                seen.Add(new Seen { gameObject = go, path = PathOf(go), screenPoint = p, text = mesh != null ? mesh.text : null });
            }
            return seen;
        }

        static string N(float v) { return Math.Round(v).ToString(CultureInfo.InvariantCulture); }
        static string Quote(string s) { return "\"" + s.Replace("\n", "\\n") + "\""; }

        public static string DescribeScreen() {
            StringBuilder sb = new StringBuilder();
            sb.Append("scene ").Append(Application.loadedLevelName).Append(", time ").Append(Time.time.ToString("0.00", CultureInfo.InvariantCulture)).Append('\n');
            sb.Append("gui:\n");
            foreach (GuiControl c in GUI.drawn) {
                sb.Append("  ").Append(c.kind).Append(' ').Append(N(c.rect.x)).Append(',').Append(N(c.rect.y)).Append(' ')
                  .Append(N(c.rect.width)).Append('x').Append(N(c.rect.height)).Append(' ').Append(Quote(c.text));
                if (c.background == Color.red) sb.Append(" red");
                if (c.background == Color.green) sb.Append(" green");
                sb.Append('\n');
            }
            sb.Append("objects:\n");
            foreach (Seen s in ObjectsInView()) {
                sb.Append("  ").Append(s.path).Append(' ').Append(N(s.screenPoint.x)).Append(',').Append(N(s.screenPoint.y));
                if (s.text != null) sb.Append(' ').Append(Quote(s.text));
                sb.Append('\n');
            }
            foreach (Camera cam in World.All<Camera>())
                if (cam.enabled && cam != Camera.main)
                    sb.Append("camera ").Append(PathOf(cam.gameObject)).Append(" rect ").Append(cam.rect.ToString()).Append('\n');
            return sb.ToString();
        }
    }
}
