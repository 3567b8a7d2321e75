// Stand-in for the Unity 4 engine (UnityEngine.dll): immediate-mode GUI. Nothing is drawn: each
// frame records what the scripts draw (kind, rectangle in GUI pixels from the top left, text or
// texture name) for the host to print, and buttons, text fields and sliders answer the pointer.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public float fixedWidth, fixedHeight;
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), onHover = new GUIStyleState();
        public RectOffset padding = new RectOffset();

        public GUIStyle() { }
        public GUIStyle(string name) { this.name = name; }
        public static implicit operator GUIStyle(string name) { return new GUIStyle(name); }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle label = new GUIStyle("label"), button = new GUIStyle("button"), box = new GUIStyle("box"),
            textField = new GUIStyle("textfield"), horizontalSlider = new GUIStyle("horizontalslider"),
            horizontalSliderThumb = new GUIStyle("horizontalsliderthumb");

        public GUIStyle GetStyle(string styleName)
        {
            foreach (GUIStyle s in new[] { label, button, box, textField, horizontalSlider, horizontalSliderThumb })
                if (string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
            return new GUIStyle(styleName);
        }
    }

    public class GUIContent
    {
        public string text;
        public Texture image;

        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
    }

    /// <summary>A texture drawn on screen at pixelInset (pixels from the bottom left) while enabled.</summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }

    public static class GUI
    {
        /// <summary>One element drawn in a frame.</summary>
        public sealed class Element
        {
            public string Kind;
            public Rect Rect;
            public string Text;

            public override string ToString()
            {
                return Kind + " " + N(Rect.x) + " " + N(Rect.y) + " " + N(Rect.width) + " " + N(Rect.height) + " " + Text;
            }

            static string N(float f) { return Math.Round(f).ToString(CultureInfo.InvariantCulture); }
        }

        static readonly GUISkin defaultSkin = new GUISkin();
        static List<Element> drawing = new List<Element>();
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static readonly Stack<Rect> clips = new Stack<Rect>();
        static Vector2 pressedAt;
        static bool pressed, clicked;
        static Rect? focused;

        /// <summary>What the last whole frame drew, in order.</summary>
        public static List<Element> Drawn = new List<Element>();

        public static Color color = Color.white;
        public static GUISkin skin = defaultSkin;
        public static bool enabled = true;

        internal static void Reset()
        {
            drawing = new List<Element>(); Drawn = new List<Element>(); pressed = false; focused = null;
            color = Color.white; skin = defaultSkin;
        }

        static Vector2 Pointer { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }

        internal static void BeginFrame()
        {
            drawing = new List<Element>();
            clicked = false;
            if (Input.GetMouseButtonDown(0)) { pressed = true; pressedAt = Pointer; }
            foreach (GameObject go in Engine.Live)
                foreach (GUITexture t in go.GetComponents<GUITexture>())
                    if (t.enabled)
                    {
                        Rect p = t.pixelInset;
                        Vector3 at = go.transform.position;
                        float bottom = at.y * Screen.height + p.y;
                        Add("GUITexture", new Rect(at.x * Screen.width + p.x, Screen.height - bottom - p.height, p.width, p.height), Name(t.texture));
                    }
        }

        /// <summary>Each script's OnGUI starts with the default colour, skin and layout.</summary>
        internal static void BeginScript()
        {
            color = Color.white;
            skin = defaultSkin;
            offsets.Clear();
            clips.Clear();
            GUILayout.Begin();
        }

        internal static void EndFrame()
        {
            Drawn = drawing;
            if (!Input.GetMouseButton(0)) pressed = false;
        }

        static string Name(Texture t) { return t == null ? "(none)" : t.name; }

        /// <summary>Records an element at its place on screen; false when it lies outside the clip.</summary>
        static Rect Place(Rect r)
        {
            Vector2 o = offsets.Count > 0 ? offsets.Peek() : Vector2.zero;
            return new Rect(r.x + o.x, r.y + o.y, r.width, r.height);
        }

        static bool Visible(Rect r)
        {
            if (clips.Count == 0) return true;
            Rect c = clips.Peek();
            return r.x < c.xMax && r.xMax > c.x && r.y < c.yMax && r.yMax > c.y;
        }

        static bool Inside(Rect r, Vector2 p) { return r.Contains(p) && (clips.Count == 0 || clips.Peek().Contains(p)); }

        static Rect Add(string kind, Rect r, string text)
        {
            Rect s = Place(r);
            if (Visible(s)) drawing.Add(new Element { Kind = kind, Rect = s, Text = text ?? "" });
            return s;
        }

        public static void Label(Rect position, string text) { Add("Label", position, text); }
        /// <summary>
        /// The style argument is ignored in this stub, so the record never reflects font, colour or
        /// alignment; in Unity the style decides how the label is drawn.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Add("Label", position, text); }
        public static void Label(Rect position, Texture image) { Add("Label", position, Name(image)); }
        public static void Box(Rect position, string text) { Add("Box", position, text); }

        public static void DrawTexture(Rect position, Texture image) { Add("Texture", position, Name(image)); }

        public static bool Button(Rect position, string text) { return Button(position, text, "Button"); }
        public static bool Button(Rect position, Texture image) { return Button(position, Name(image), "Button"); }
        /// <summary>
        /// The style is ignored in this stub, and every such button is recorded with kind Button;
        /// in Unity the style decides how the button looks.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, "Button"); }
        public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content.text, "Button"); }

        internal static bool Button(Rect position, string text, string kind)
        {
            Rect s = Add(kind, position, text);
            if (clicked || !enabled || !pressed || !Input.GetMouseButtonUp(0)) return false;
            if (!Inside(s, pressedAt) || !Inside(s, Pointer)) return false;
            clicked = true;
            return true;
        }

        public static string TextField(Rect position, string text) { return TextField(position, text, "TextField"); }

        internal static string TextField(Rect position, string text, string kind)
        {
            Rect s = Add(kind, position, text);
            if (Input.GetMouseButtonDown(0)) { if (Inside(s, Pointer)) focused = s; else if (focused == s) focused = null; }
            if (focused == s)
                foreach (char c in Input.typed)
                {
                    if (c != '\b') text = (text ?? "") + c;
                    else if (!string.IsNullOrEmpty(text)) text = text.Substring(0, text.Length - 1);
                }
            return text;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            Rect s = Add("Slider", position, value.ToString("0.##", CultureInfo.InvariantCulture));
            if (pressed && Input.GetMouseButton(0) && Inside(s, pressedAt) && s.width > 0)
                value = Mathf.Clamp(leftValue + (Pointer.x - s.x) / s.width * (rightValue - leftValue),
                    Math.Min(leftValue, rightValue), Math.Max(leftValue, rightValue));
            return value;
        }

        /// <summary>What follows is drawn in the view's frame: its point (viewRect.x, viewRect.y) at the
        /// top left of position, moved by scrollPosition, and clipped to position.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            Rect s = Place(position);
            offsets.Push(new Vector2(s.x - scrollPosition.x - viewRect.x, s.y - scrollPosition.y - viewRect.y));
            clips.Push(s);
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            if (offsets.Count > 0) offsets.Pop();
            if (clips.Count > 0) clips.Pop();
        }
    }

    public sealed class GUILayoutOption
    {
        internal float width;
    }

    /// <summary>Stacks controls top-down at a fixed line height from the top left.</summary>
    public static class GUILayout
    {
        const float line = 20, gap = 4, defaultWidth = 200;
        static readonly Stack<float> cursors = new Stack<float>();
        static float y;

        internal static void Begin() { y = gap; cursors.Clear(); }

        static Rect Next(GUILayoutOption[] options)
        {
            // Only the first option is read here, and always as a width; Unity applies every
            // option it is given.
            float w = options.Length > 0 ? options[0].width : defaultWidth;
            Rect r = new Rect(gap, y, w, line);
            y += line + gap;
            return r;
        }

        public static GUILayoutOption Width(float width) { return new GUILayoutOption { width = width }; }
        public static void Space(float pixels) { y += pixels; }

        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(Next(options), text, "Button"); }
        public static string TextField(string text, params GUILayoutOption[] options) { return GUI.TextField(Next(options), text, "TextField"); }

        /// <summary>The rest of the page until EndScrollView scrolls inside a view as wide as asked.</summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
        {
            float w = options.Length > 0 ? options[0].width : defaultWidth;
            GUI.BeginScrollView(new Rect(gap, y, w, Screen.height - y), scrollPosition, new Rect(0, 0, w, Screen.height));
            cursors.Push(y);
            y = 0;
            return scrollPosition;
        }

        public static void EndScrollView()
        {
            GUI.EndScrollView();
            y = cursors.Count > 0 ? cursors.Pop() + y : y;
        }
    }
}
