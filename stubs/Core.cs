// Stand-in for the Unity engine's plain types (vectors, time, input, platform, log, random, PlayerPrefs,
// attributes): only what the game's scripts and the example host use. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator -(Vector2 a) => new Vector2(-a.x, -a.y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => new Vector2(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t));
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t));
        /// <summary>
        /// Prints only x and y, at most two decimals, unlike Unity's, which prints all three
        /// components.
        /// </summary>
        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
    }

    /// <summary>Only rotation about z is kept; z and w are Unity's components for it.</summary>
    public struct Quaternion
    {
        public float z, w;
        public static Quaternion identity => new Quaternion { w = 1 };
        internal static Quaternion AboutZ(float degrees) => new Quaternion { z = MathF.Sin(degrees * MathF.PI / 360), w = MathF.Cos(degrees * MathF.PI / 360) };
        internal float AngleZ => MathF.Atan2(z, w) * 360 / MathF.PI;
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public static class Random
    {
        internal static System.Random rng = new System.Random();

        /// <summary>Max is excluded; when max is below min the result lies in (max, min], as Unity's does.</summary>
        public static int Range(int min, int max) => min < max ? min + rng.Next(max - min) : min - rng.Next(Math.Max(min - max, 1));
        /// <summary>
        /// NextSingle stays below 1, so max is excluded, unlike Unity's float Range, which includes
        /// max.
        /// </summary>
        public static float Range(float min, float max) => min + (max - min) * rng.NextSingle();
    }

    public static class Time
    {
        internal static double now;
        internal static float frameDelta;
        internal static bool inFixedStep;
        /// <summary>
        /// A constant here, while Unity's fixedDeltaTime can be set.
        /// </summary>
        public const float fixedDeltaTime = 0.02f;
        public static float time => (float)now;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta * timeScale;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode { Space }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        internal static bool spaceDown, spaceUp;
        internal static TouchPhase? touch;
        /// <summary>
        /// The key is ignored, Space being the only key here, while Unity checks the key asked for.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => spaceDown;
        public static bool GetKeyUp(KeyCode key) => spaceUp;
        public static int touchCount => touch == null ? 0 : 1;
        public static Touch GetTouch(int index) => new Touch { phase = touch.Value };
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor, WebGLPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.Android;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    /// <summary>Kept in a plain text file, one "key, type, value" line each, tab-separated.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, (char type, string value)> values;

        static Dictionary<string, (char type, string value)> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, (char, string)>();
                if (File.Exists(Engine.PrefsPath))
                    foreach (string line in File.ReadAllLines(Engine.PrefsPath))
                    {
                        string[] parts = line.Split('\t', 3);
                        if (parts.Length == 3 && parts[1].Length == 1) values[parts[0]] = (parts[1][0], parts[2]);
                    }
                return values;
            }
        }

        internal static void Forget() => values = null;
        static string Get(string key, char type) => Values.TryGetValue(key, out var v) && v.type == type ? v.value : null;
        public static int GetInt(string key) => int.TryParse(Get(key, 'i'), out int v) ? v : 0;
        public static float GetFloat(string key) => float.TryParse(Get(key, 'f'), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0;
        public static string GetString(string key) => Get(key, 's') ?? "";
        public static void SetInt(string key, int value) => Values[key] = ('i', value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Values[key] = ('f', value.ToString("R", CultureInfo.InvariantCulture));
        /// <summary>
        /// Newlines become spaces so each value keeps to one line of the file; Unity keeps them.
        /// </summary>
        public static void SetString(string key, string value) => Values[key] = ('s', value.Replace('\n', ' '));
        public static void DeleteKey(string key) => Values.Remove(key);

        public static void Save()
        {
            var lines = new List<string>();
            foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value.type + "\t" + kv.Value.value);
            File.WriteAllLines(Engine.PrefsPath, lines);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        /// <summary>
        /// The bounds are dropped, while Unity's attribute keeps them as min and max.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }
}
