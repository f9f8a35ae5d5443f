// Stand-in for the Unity engine: immediate-mode GUI. Nothing is drawn; every control is recorded
// with its screen rect and its text or texture name, and a click fed by the host is taken by the
// first button drawn that frame whose clipped rect holds it.
using System.Collections.Generic;

namespace UnityEngine {
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIContent {
        public string text = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(Texture image) { this.image = image; }
    }

    public class GUIStyleState {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle {
        static GUIStyle noneStyle;
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public Vector2 contentOffset;

        public GUIStyle() { }
        public GUIStyle(GUIStyle other) {
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            font = other.font;
            fontSize = other.fontSize;
            alignment = other.alignment;
            contentOffset = other.contentOffset;
        }
        public static GUIStyle none { get { return noneStyle ?? (noneStyle = new GUIStyle()); } }
        internal static void Reset() { noneStyle = null; }
    }

    public class GUISkin : Object {
        readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();
        public GUIStyle GetStyle(string styleName) {
            if (!styles.TryGetValue(styleName, out GUIStyle style)) styles[styleName] = style = new GUIStyle();
            return style;
        }
    }

    // One control drawn in the last frame: its clipped screen rect (origin top left) and what it shows.
    public struct GuiControl {
        public string kind;
        public Rect rect;
        public string text;
        public Color background;
    }

    public static class GUI {
        static readonly Stack<Rect> groups = new Stack<Rect>();
        static List<GuiControl> drawing = new List<GuiControl>();
        internal static List<GuiControl> drawn = new List<GuiControl>();
        internal static Vector2? click;
        static GUISkin currentSkin;

        public static Color backgroundColor = Color.white;
        public static GUISkin skin { get { return currentSkin ?? (currentSkin = new GUISkin()); } }

        internal static void Reset() {
            groups.Clear();
            drawing = new List<GuiControl>();
            drawn = new List<GuiControl>();
            click = null;
            currentSkin = null;
            backgroundColor = Color.white;
            GUIStyle.Reset();
        }
        internal static void BeginFrame() { groups.Clear(); drawing = new List<GuiControl>(); }
        internal static void EndFrame() { drawn = drawing; click = null; }

        // Groups hold their screen rect; what is drawn inside is offset by its corner and clipped to it.
        static Rect Place(Rect r) {
            if (groups.Count == 0) return r;
            Rect g = groups.Peek();
            float x0 = Mathf.Max(g.x, g.x + r.x), y0 = Mathf.Max(g.y, g.y + r.y);
            float x1 = Mathf.Min(g.xMax, g.x + r.xMax), y1 = Mathf.Min(g.yMax, g.y + r.yMax);
            return new Rect(x0, y0, Mathf.Max(0, x1 - x0), Mathf.Max(0, y1 - y0));
        }

        static Rect Record(string kind, Rect position, GUIContent content) {
            Rect placed = Place(position);
            string text = content == null ? "" : content.image != null ? content.image.name : content.text;
            drawing.Add(new GuiControl { kind = kind, rect = placed, text = text, background = backgroundColor });
            return placed;
        }

        static bool Clicked(Rect placed) {
            if (click == null || !placed.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        /// <summary>
        /// Every control here ignores its style argument, so fonts, alignment and offsets change
        /// nothing; Unity draws and sizes the control with the style.
        /// </summary>
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Clicked(Record("Button", position, content)); }
        public static bool Button(Rect position, GUIContent content) { return Button(position, content, null); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, new GUIContent(image), style); }
        public static bool Button(Rect position, Texture image) { return Button(position, new GUIContent(image), null); }

        public static void Box(Rect position, GUIContent content, GUIStyle style) { Record("Box", position, content); }
        public static void Box(Rect position, GUIContent content) { Box(position, content, null); }
        public static void Box(Rect position, Texture image, GUIStyle style) { Box(position, new GUIContent(image), style); }

        public static void Label(Rect position, GUIContent content, GUIStyle style) { Record("Label", position, content); }
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, new GUIContent(text), style); }

        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, new GUIContent(image)); }
        /// <summary>
        /// Scale mode, alpha blending and aspect are ignored here; Unity uses them to fit the image
        /// inside the rect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { DrawTexture(position, image); }

        public static void BeginGroup(Rect position) { groups.Push(Place(position)); }
        public static void EndGroup() { if (groups.Count > 0) groups.Pop(); }
    }
}
