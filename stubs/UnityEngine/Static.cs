// Stand-in for Unity's static services: Input, Time, Random, Mathf, Application, PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool down, up;
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        /// <summary>
        /// Ignores which button is asked for, so every button reports the one down flag, while
        /// Unity tracks each button separately.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
        public static float realtimeSinceStartup;
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set { generator = new System.Random(value); } }
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    }

    public static class Application
    {
        // The scenes the player registers, by name: what Unity's build settings list.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

        public static void LoadLevel(string name) { Engine.levelToLoad = name; }
    }

    // Kept in memory, and in a file when the player names one (one "key<TAB>value" a line).
    public static class PlayerPrefs
    {
        public static string file;
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values()
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
                if (file != null && File.Exists(file))
                    foreach (string line in File.ReadAllLines(file))
                        values[line.Split('\t')[0]] = line.Substring(line.IndexOf('\t') + 1);
            }
            return values;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v;
            // A value stored with SetString that is not a number throws here, where Unity gives
            // the default for a key stored as another type.
            return Values().TryGetValue(key, out v) ? int.Parse(v) : defaultValue;
        }

        public static string GetString(string key, string defaultValue)
        {
            string v;
            return Values().TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }
        public static void SetString(string key, string value) { Values()[key] = value; }

        public static void Save()
        {
            if (file == null) return;
            var lines = new List<string>();
            foreach (var pair in Values()) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(file, lines);
        }
    }
}
