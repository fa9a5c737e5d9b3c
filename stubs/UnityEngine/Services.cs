// Stand-in for the Unity engine: the immediate-mode GUI, input, preferences, application, time, physics and
// the small services the scripts call. The screen is text: each drawn item is a line in Host.Drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
    }

    public static class GUI
    {
        public static GUISkin skin;

        public static void DrawTexture(Rect position, Texture image) => Host.Drawn.Add(image.name + " " + position);

        public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add(text + " " + position);

        /// <summary>True in the frame where a click lets go inside the button; one button takes each click.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Host.Drawn.Add((text == "" ? style.name : text) + " " + position);
            if (Host.mouseUp is not (float x, float y) || !position.Contains(x, y))
                return false;
            Host.mouseUp = null;
            return true;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public enum KeyCode { Escape = 27, Space = 32 }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
        public static bool anyKeyDown => Host.keys.Count > 0 || Host.mouseDown != null;
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";

        /// <summary>Loads the level at the end of the frame.</summary>
        public static void LoadLevel(int index)
        {
            Host.Events.Add("LoadLevel " + index);
            Host.pendingLevel = index;
        }

        public static void OpenURL(string url) => Host.Events.Add("OpenURL " + url);
        public static void Quit() => Host.Events.Add("Quit");
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        // Unity draws these lines only in its editor's scene view.
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Resources
    {
        /// <summary>No asset files here: a blank placeholder texture named after the path.</summary>
        public static Object Load(string path, Type type) => new Texture { name = path };
    }

    public enum AndroidActivityIndicatorStyle { Large = 0 }

    /// <summary>No device here: nothing to act on.</summary>
    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
    }

    public static class Physics
    {
        /// <summary>The nearest collider of an active object along the ray; one whose sphere holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            if (d.magnitude == 0)
                return false;
            float nearest = float.PositiveInfinity;
            foreach (var c in Host.ActiveComponents.OfType<Collider>())
            {
                Vector3 toOrigin = origin - c.transform.position;
                float b = Vector3.Dot(toOrigin, d), outside = Vector3.Dot(toOrigin, toOrigin) - c.radius * c.radius;
                if (outside <= 0 || b * b - outside < 0)
                    continue;
                float t = -b - MathF.Sqrt(b * b - outside);
                if (t < 0 || t >= nearest)
                    continue;
                nearest = t;
                hitInfo.collider = c;
                hitInfo.point = origin + d * t;
                hitInfo.normal = (hitInfo.point - c.transform.position).normalized;
            }
            return hitInfo.collider != null;
        }

        /// <summary>No collision simulation here: nothing to ignore.</summary>
        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore) { }
    }
}
