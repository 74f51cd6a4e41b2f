// Stand-in for Unity's engine (UnityEngine): value types, time, the loaded level's name, the log and
// saved values (PlayerPrefs, kept in memory for the run).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1;
        }

        public override string ToString()
        {
            return string.Format("RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public class RectTransform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 anchoredPosition;
        public Vector2 position;
        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // Sets sizeDelta straight to the size, unlike Unity, which derives sizeDelta from the
            // anchors and the parent's rect; the two agree only when the anchors meet.
            sizeDelta = axis == Axis.Horizontal ? new Vector2(size, sizeDelta.y) : new Vector2(sizeDelta.x, size);
        }
    }

    public static class Mathf
    {
        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Round(float f)
        {
            return (float)Math.Round(f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = string.Empty;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Writes to standard output, unlike Unity, which sends the message to its own log.
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return _values.TryGetValue(key, out var value) && value is int i ? i : 0;
        }

        public static float GetFloat(string key)
        {
            return _values.TryGetValue(key, out var value) && value is float f ? f : 0;
        }

        public static string GetString(string key)
        {
            return _values.TryGetValue(key, out var value) && value is string s ? s : string.Empty;
        }

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            _values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            _values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return _values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            _values.Clear();
        }
    }
}
