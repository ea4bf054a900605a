// Stand-in for the Unity engine's run-time services that the game's code calls: time, key input,
// scene loading, saved prefs, resources, screenshots and editor gizmos.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time => (float)Engine.time;
        public static float timeSinceLevelLoad => (Engine.frameCount - Engine.levelLoadFrame) / 60f;
    }

    public enum KeyCode
    {
        Return,
        Space,
        S,
        UpArrow,
        DownArrow,
        RightArrow,
        LeftArrow
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Not Unity's: the host puts a key down or up before a frame. GetKeyDown is true for the
        /// frame in which the key went down.
        /// </summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed)
                held.Remove(key);
            else if (held.Add(key))
                down.Add(key);
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class Application
    {
        /// <summary>
        /// Writes what the renderer stand-in shows.
        /// </summary>
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllText(filename, Engine.Render());
            Console.WriteLine("screenshot " + filename);
        }
    }

    /// <summary>
    /// Kept in a file in the working folder, read on first use and written by Save.
    /// </summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values => values ??= Read();

        static Dictionary<string, object> Read()
        {
            var read = new Dictionary<string, object>();
            if (File.Exists(FileName))
                foreach (var parts in File.ReadAllLines(FileName).Select(line => line.Split('\t', 3)))
                    read[parts[0]] = parts[1] == "int" ? int.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
            return read;
        }

        public static void Save() =>
            File.WriteAllLines(FileName, Values.Select(p => $"{p.Key}\t{(p.Value is int ? "int" : "string")}\t{p.Value}"));

        public static void SetInt(string key, int value) => Values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetString(string key, string value) => Values[key] = value;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() => Values.Clear();
    }

    public static class Resources
    {
        /// <summary>
        /// The asset file at Resources/PATH.* beside the program, named after the file; null when
        /// there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(full);
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(full) + ".*").FirstOrDefault() : null;
            if (file == null)
                return null;
            var asset = Activator.CreateInstance<T>();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset;
        }
    }

    /// <summary>
    /// Editor-only drawing: a Unity player never calls OnDrawGizmos, so these draw nothing.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawRay(Vector3 from, Vector3 direction) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Loads at the end of the frame; a name no scene is registered under throws.
        /// </summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName);
    }
}
