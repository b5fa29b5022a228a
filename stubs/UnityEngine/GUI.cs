// Stand-in of Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, GUILayoutOption): nothing is drawn;
// buttons answer Engine.PressGUI, text fields answer Engine.TypeGUI.
using System.Collections.Generic;
using UnityHost;

namespace UnityEngine
{
    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public class GUISkin
    {
        public GUIStyle label { get; set; } = new GUIStyle();
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        internal static readonly HashSet<string> presses = new HashSet<string>();
        internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        internal static string lastLabel;

        public delegate void WindowFunction(int id);

        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();

        // True (once) in the frame after Engine.PressGUI(text).
        public static bool Button(Rect position, string text) { return presses.Remove(text); }
        public static void Label(Rect position, string text) { }
        public static void DragWindow(Rect position) { }
        /// <summary>
        /// Calls func at once and returns clientRect unchanged, so a window never moves; in Unity
        /// the function runs on GUI events and a dragged window returns its new position.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { func(id); return clientRect; }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void Space(float pixels) { }
        /// <summary>
        /// Unlike Unity, the size is ignored.
        /// </summary>
        public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
        public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
        public static bool Button(string text, params GUILayoutOption[] options) { return GUI.presses.Remove(text); }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.lastLabel = text; }

        // What Engine.TypeGUI set for the label shown just before, else the text passed in.
        public static string TextField(string text, params GUILayoutOption[] options)
        {
            string label = GUI.lastLabel, typed;
            GUI.lastLabel = null;
            return label != null && GUI.typed.TryGetValue(label, out typed) ? typed : text;
        }
    }
}
