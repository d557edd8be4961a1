// Stand-in for UnityEngine.GUILayout (Unity engine): nothing is drawn; Controls holds the labels and "[buttons]" of the last OnGUI pass; Button(text) is true once after the host's Press(text).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUILayout
    {
        public static readonly List<string> Controls = new List<string>();
        static readonly List<string> pressed = new List<string>();
        internal static void BeginFrame() => Controls.Clear();
        public static void Press(string text) => pressed.Add(text);
        public static bool Button(string text)
        {
            Controls.Add("[" + text + "]");
            return pressed.Remove(text);
        }
        public static void Label(string text) => Controls.Add(text);
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void BeginVertical() { }
        public static void EndVertical() { }
    }
}
