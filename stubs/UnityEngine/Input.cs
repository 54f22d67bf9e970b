// Stand-in for the Unity engine: time, input set by the host, the screen and small attributes.
// SetKey, SetAxis and AddTouch are not Unity API: the host calls them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = Engine.FrameTime;
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    // A renderer's part: draws nothing here.
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public enum KeyCode
    {
        None, Escape,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public int fingerId { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly List<Touch> touches = new List<Touch>();

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
        public static int touchCount { get { return touches.Count; } }
        public static Touch GetTouch(int index) { return touches[index]; }

        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (!isHeld)
                held.Remove(key);
            else if (held.Add(key))
                down.Add(key);
        }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        // A touch lasts for the next frame only.
        public static void AddTouch(Touch touch) { touches.Add(touch); }

        internal static void EndFrame()
        {
            down.Clear();
            touches.Clear();
        }
    }
}
