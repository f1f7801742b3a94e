// Stand-in for the rest of the Unity engine that the scripts use: Time, Application, Debug (the phone's
// log, on standard error), PlayerPrefs (kept in a file), Input and IMGUI buttons (no pointer here),
// Animator (keeps the state), AudioSource (the speaker: a log line naming the clip) and AudioClip.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>One frame is 1/60 s of scaled time.</summary>
        public static float deltaTime => timeScale / 60;
    }

    public static class Application
    {
        public static int targetFrameRate;

        /// <summary>Loads the scene at the start of the next frame.</summary>
        public static void LoadLevel(string name)
        {
            if (EngineLoop.scenes.ContainsKey(name))
            {
                EngineLoop.pendingScene = name;
            }
            else
            {
                Debug.Log("Scene '" + name + "' couldn't be loaded");
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class PlayerPrefs
    {
        static string file = "PlayerPrefs.txt";
        static Dictionary<string, string> values;

        /// <summary>The file the values are kept in, one "key TAB value" a line; setting it reads that file anew.</summary>
        internal static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Values.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static float GetFloat(string key, float defaultValue = 0) =>
            Values.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
        public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));

        static void Set(string key, string value)
        {
            Values[key] = value;
            File.WriteAllLines(file, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => false;
    }

    public static class GUI
    {
        /// <summary>Labels the start program pressed and no button has answered yet.</summary>
        internal static readonly HashSet<string> pressed = new HashSet<string>();

        public static bool Button(Rect position, string text) => pressed.Remove(text);
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName) => state = stateName;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
    }
}
