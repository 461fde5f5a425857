// Plain stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn: what the last
// OnGUI pass drew is recorded for the host, and a button takes a click in the frame in which mouse
// button 0 goes up inside it (the first such button of the pass uses the click up).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GUIStyle
    {
        public string name = "";
        public int fontSize;
        public float fixedWidth, fixedHeight;
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle label = new GUIStyle { name = "label" };
        public GUIStyle button = new GUIStyle { name = "button" };
        public GUIStyle horizontalSliderThumb = new GUIStyle { name = "horizontalSliderThumb" };
    }

    // One thing drawn in the last OnGUI pass, in screen pixels from the top left.
    public sealed class GUIDrawn
    {
        public string kind, text, texture;
        public Rect rect;
        public GUIStyle style;

        public override string ToString()
        {
            return FormattableString.Invariant($"{kind} ({rect.x:0},{rect.y:0},{rect.width:0},{rect.height:0})")
                + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + (texture == null ? "" : " [" + texture + "]")
                + (style == null ? "" : " " + style.name);
        }
    }

    public enum EventType { Repaint }

    // The event an OnGUI call handles. The stand-in runs one OnGUI pass a frame, which draws: a
    // repaint.
    public sealed class Event
    {
        public static readonly Event current = new Event();
        public EventType type = EventType.Repaint;
    }

    public static class GUI
    {
        static readonly GUISkin defaultSkin = new GUISkin();
        static readonly Stack<Vector2> groups = new Stack<Vector2>();
        static bool clickUsed;
        internal static List<GUIDrawn> drawn = new List<GUIDrawn>();
        static List<GUIDrawn> drawing = new List<GUIDrawn>();

        public static GUISkin skin;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;

        internal static void BeginPass()
        {
            clickUsed = false;
            drawing = new List<GUIDrawn>();
        }

        internal static void EndPass() { drawn = drawing; }

        // Each OnGUI call starts with the default skin and no transform, as in Unity.
        internal static void BeginCall()
        {
            skin = defaultSkin;
            matrix = Matrix4x4.identity;
            groups.Clear();
        }

        static Vector2 Offset { get { return groups.Count == 0 ? Vector2.zero : groups.Peek(); } }

        static GUIDrawn Record(string kind, Rect r, string text, Texture image, GUIStyle style)
        {
            Vector2 o = Offset;
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y, 0));
            Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
            Vector3 c = matrix.MultiplyPoint(new Vector3(r.x + o.x + r.width, r.y + o.y, 0));
            Vector3 d = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y + r.height, 0));
            float minX = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), maxX = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
            float minY = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), maxY = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
            var item = new GUIDrawn { kind = kind, rect = new Rect(minX, minY, maxX - minX, maxY - minY), text = text, style = style, texture = image ? image.name : null };
            drawing.Add(item);
            return item;
        }

        static bool Clicked(Rect r)
        {
            if (clickUsed || !Input.GetMouseButtonUp(0)) return false;
            Vector3 p = matrix.inverse.MultiplyPoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
            Vector2 o = Offset;
            clickUsed = r.Contains(new Vector2(p.x - o.x, p.y - o.y));
            return clickUsed;
        }

        static bool Button(Rect r, string text, Texture image, GUIStyle style)
        {
            Record("Button", r, text, image, style);
            return Clicked(r);
        }

        public static bool Button(Rect position, string text) { return Button(position, text, null, skin.button); }
        public static bool Button(Rect position, Texture image) { return Button(position, null, image, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, null, style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, null, image, style); }

        public static void Label(Rect position, string text) { Record("Label", position, text, null, skin.label); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, null, style); }
        public static void Label(Rect position, Texture image) { Record("Label", position, null, image, skin.label); }

        public static void Box(Rect position, Texture image) { Record("Box", position, null, image, null); }

        public static void DrawTexture(Rect position, Texture image) { Record("Texture", position, null, image, null); }

        public static void BeginGroup(Rect position)
        {
            Vector2 o = Offset;
            groups.Push(new Vector2(o.x + position.x, o.y + position.y));
        }

        public static void EndGroup() { groups.Pop(); }
    }

    public sealed class GUILayoutOption { }

    // Layout buttons are drawn but take no clicks.
    public static class GUILayout
    {
        public static bool Button(Texture image, params GUILayoutOption[] options) { return false; }
    }

    public static class GUIUtility
    {
        // Rotates what is drawn next by angle degrees about pivotPoint (GUI pixels).
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
                * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }
}
