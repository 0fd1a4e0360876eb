// Stand-in for Unity's engine services that the scripts call: Time, Input, Debug, Application, GUI,
// PlayerPrefs, Camera, Animator, AudioSource, Sprite, SceneManager, Social (nobody signed in) and the
// inspector attributes. Not Unity: plain stand-ins that let the scripts run on StandIn.Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get { return (float)Host.RealTime; } }
        public static float time { get { return (float)Host.ScaledTime; } }
    }

    public enum KeyCode { None, Escape, Space, Return, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Host.KeyHeld(key); }
        /// <summary>A key that the host holds is held for one frame, so it goes down in that frame.</summary>
        public static bool GetKeyDown(KeyCode key) { return Host.KeyHeld(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
        public static void Quit() { Host.QuitRequested = true; }
    }

    public static class GUI
    {
        public static bool enabled = true;
    }

    /// <summary>Saved values by key; in memory, or also in a plain text file that the host names.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        /// <summary>Clears the values and, with a path, loads them from that file and saves every change there.</summary>
        public static void Use(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var key = Uri.UnescapeDataString(parts[0]);
                if (parts[1] == "i") values[key] = int.Parse(parts[2], CultureInfo.InvariantCulture);
                else if (parts[1] == "f") values[key] = float.Parse(parts[2], CultureInfo.InvariantCulture);
                else values[key] = Uri.UnescapeDataString(parts[2]);
            }
        }

        static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => Uri.EscapeDataString(p.Key) + "\t" +
                (p.Value is int i ? "i\t" + i.ToString(CultureInfo.InvariantCulture)
                : p.Value is float f ? "f\t" + f.ToString("R", CultureInfo.InvariantCulture)
                : "s\t" + Uri.EscapeDataString((string)p.Value))));
        }

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetFloat(string key, float value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public Matrix4x4 projectionMatrix;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out var v) ? v : 0; }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool playOnAwake = true;
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    /// <summary>Art is not part of the scripts: a sprite is a blank placeholder with a name.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

    /// <summary>Sign-in service: nobody is signed in, and progress reports fail.</summary>
    public static class Social
    {
        class LocalUser : SocialPlatforms.ILocalUser { public bool authenticated { get { return false; } } }
        public static SocialPlatforms.ILocalUser localUser { get; } = new LocalUser();
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            callback?.Invoke(false);
        }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser { bool authenticated { get; } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static Scene GetActiveScene() { return Host.ActiveScene; }
        /// <summary>The scene at the build index is swapped in at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); return new AsyncOperation(); }
    }
}

/// <summary>Stand-in for the inspector kit's Separator attribute: only a heading in the Inspector.</summary>
public class SeparatorAttribute : Attribute { public SeparatorAttribute(string title) { } }
