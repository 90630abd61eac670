// Stand-in for Unity's Input and Screen: the values the host sets for the coming frames (a button
// press or a touch lasts one frame; axes stay until changed).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> current = new List<Touch>();
        static bool mouseDown;
        public static Vector3 mousePosition { get; private set; }

        internal static void Reset() { axes.Clear(); current.Clear(); mouseDown = false; mousePosition = Vector3.zero; }
        internal static void EndFrame() { current.Clear(); mouseDown = false; }

        /// <summary>For the host: an axis value that stays until changed.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
        /// <summary>For the host: one touch for the coming frame.</summary>
        public static void AddTouch(TouchPhase phase, float x, float y) => current.Add(new Touch { phase = phase, position = new Vector2(x, y) });
        /// <summary>For the host: the mouse at a point, its left button pressed for the coming frame.</summary>
        public static void Click(float x, float y) { mousePosition = new Vector3(x, y, 0); mouseDown = true; }

        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static int touchCount => current.Count;
        public static Touch[] touches => current.ToArray();
        public static Touch GetTouch(int i) => current[i];
    }
}
