// Stand-in for the Unity engine: the camera's projection, and plain stand-ins that only store
// values for what the engine would draw or play (textures, materials, renderers, lights, sound).
using System.Collections.Generic;

namespace UnityEngine {
    public class Texture : Object {
        public int width { get; protected set; } = 1;
        public int height { get; protected set; } = 1;
    }

    public class Texture2D : Texture {
        readonly Color[] pixels;
        public Texture2D(int width, int height) {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }
        public void SetPixel(int x, int y, Color color) { pixels[y * width + x] = color; }
        public void Apply() { }
    }

    public class Font : Object { }
    public class AudioClip : Object { }

    public class Material : Object {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) {
            color = source.color;
            colors = new Dictionary<string, Color>(source.colors);
            name = source.name;
        }
        public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
    }

    // Renderer bounds are a unit cube scaled by the transform.
    public class Renderer : Component {
        Material shared;
        public bool enabled = true;
        /// <summary>
        /// The stored material is returned and shared as it is. Unity's material property gives the
        /// renderer its own copy on first use.
        /// </summary>
        public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
        internal override void OnCloned() { if (shared != null) shared = new Material(shared); }
    }
    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class TextMesh : Component {
        public string text = "";
    }

    public class Light : Behaviour {
        public Color color = Color.white;
        public float intensity = 1;
    }

    public class Skybox : Behaviour {
        public Material material;
    }

    public class ParticleEmitter : Component {
        public float maxEnergy = 1;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Pause() { isPlaying = false; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// Both overloads do nothing, while Unity plays the clip through a temporary audio source.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    // A perspective camera: vertical field of view, the screen's aspect.
    public class Camera : Behaviour {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main {
            get {
                foreach (Camera c in World.All<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        float Tan { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }
        /// <summary>
        /// The aspect always comes from the whole screen and ignores rect, which in Unity narrows
        /// the camera's aspect.
        /// </summary>
        float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((l.x / (l.z * Tan * Aspect) + 1) / 2, (l.y / (l.z * Tan) + 1) / 2, l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Vector3 l = new Vector3((position.x * 2 - 1) * Tan * Aspect * position.z, (position.y * 2 - 1) * Tan * position.z, position.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }
        public Ray ScreenPointToRay(Vector3 position) {
            return new Ray(transform.position, ScreenToWorldPoint(new Vector3(position.x, position.y, 1)) - transform.position);
        }
    }
}
