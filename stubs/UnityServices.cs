// Stand-in for Unity's engine (UnityEngine, UnityEngine.SceneManagement, UnityEngine.Audio): time, logging,
// the screen, PlayerPrefs, the application, scenes, the audio mixer and the attributes. Not Unity itself.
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
        /// <summary>A frame lasts a fixed 0.02 s, scaled by timeScale.</summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time;
        public static int frameCount;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    /// <summary>Only the editor's scene view draws gizmos: here the calls are accepted and nothing is drawn.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawCube(Vector3 center, Vector3 size) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public struct Resolution
    {
        public int width, height;
        public override string ToString() => width + " x " + height;
    }

    /// <summary>A stand-in display with a few fixed modes.</summary>
    public static class Screen
    {
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 },
            new Resolution { width = 1920, height = 1080 },
            new Resolution { width = 2560, height = 1440 },
        };
        public static Resolution currentResolution = resolutions[1];
        public static bool fullScreen = true;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    /// <summary>Kept in memory, read from a file on first use and written to it by Save.</summary>
    public static class PlayerPrefs
    {
        /// <summary>Host side: the file the preferences live in.</summary>
        public static string path = Path.Combine(Path.GetTempPath(), "PlayerPrefs.txt");
        internal static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();

        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetInt(string key, int value) => Values[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void Save() => File.WriteAllLines(path, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Application
    {
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    /// <summary>The editor makes assets from this menu; here the example makes them.</summary>
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    public class DefaultExecutionOrder : Attribute
    {
        public readonly int order;
        public DefaultExecutionOrder(int order) { this.order = order; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    /// <summary>Scenes are built from the builders that the host registers under their names.</summary>
    public static class SceneManager
    {
        /// <summary>Host side: what each scene holds.</summary>
        public static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<string> loaded = new List<string>();
        static readonly List<string> pending = new List<string>();

        /// <summary>Only additive loads: the scene is built at the start of the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => pending.Add(sceneName);

        public static void UnloadScene(string sceneName)
        {
            foreach (var root in Host.Roots().Where(g => g.scene == sceneName)) Object.Destroy(root);
            loaded.Remove(sceneName);
        }

        internal static void LoadPending()
        {
            var due = pending.ToList();
            pending.Clear();
            foreach (var scene in due) Host.Build(scene, builders[scene]);
        }

        internal static void Reset()
        {
            builders.Clear(); loaded.Clear(); pending.Clear();
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }
}
