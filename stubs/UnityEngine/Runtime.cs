// Stand-in for the Unity engine: Time, Input, Screen, Application, Debug, PlayerPrefs and the
// SceneManager, driven by Host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static float now, fixedNow, frameDelta, levelLoadTime;
        static float fixedStep = 0.02f;

        public static float time { get { return Host.inFixedStep ? fixedNow : now; } }
        public static float deltaTime { get { return Host.inFixedStep ? fixedStep : frameDelta; } }
        public static float fixedDeltaTime { get { return fixedStep; } set { fixedStep = value; } }
        public static float timeScale = 1f;
        public static float timeSinceLevelLoad { get { return time - levelLoadTime; } }

        internal static void Reset()
        {
            now = fixedNow = frameDelta = levelLoadTime = 0f;
            fixedStep = 0.02f;
            timeScale = 1f;
        }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
        public int fingerId { get; set; }
    }

    public static class Input
    {
        /// <summary>
        /// In this stub an unknown button or axis reads as false or 0, while Unity reports an error
        /// for one that is not set up in the input settings.
        /// </summary>
        public static bool GetButton(string buttonName) { return Host.buttons.TryGetValue(buttonName, out bool held) && held; }
        public static float GetAxisRaw(string axisName) { return Host.axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static int touchCount { get { return Host.touches.Length; } }
        public static Touch GetTouch(int index) { return Host.touches[index]; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 and writable here, unlike Unity, where these report the size of
        /// the real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        internal static string dataPath;

        /// <summary>The folder that the host set, or one under the user's home; created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = dataPath ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "shmup-scripts");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only sets a flag for Host, where Unity would close the running player.
        /// </summary>
        public static void Quit() { Host.quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>Settings kept in the file PlayerPrefs.txt in persistentDataPath, one "key=type:value" a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Reload() { values = null; }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
                    }
                return values;
            }
        }

        static void Set(string key, string value)
        {
            Values[key] = value;
            // Every set rewrites the file at once, while Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            File.WriteAllLines(FilePath, values.Select(p => p.Key + "=" + p.Value));
        }

        static string Get(string key, string type)
        {
            return Values.TryGetValue(key, out string v) && v.StartsWith(type + ":") ? v.Substring(type.Length + 1) : null;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetInt(string key, int value) { Set(key, "int:" + value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { Set(key, "float:" + value.ToString("R", CultureInfo.InvariantCulture)); }
        public static int GetInt(string key) { string v = Get(key, "int"); return v == null ? 0 : int.Parse(v, CultureInfo.InvariantCulture); }
        public static float GetFloat(string key) { string v = Get(key, "float"); return v == null ? 0f : float.Parse(v, CultureInfo.InvariantCulture); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly string sceneName;
        readonly int index;
        internal Scene(string name, int buildIndex) { sceneName = name; index = buildIndex; }
        public string name { get { return sceneName; } }
        public int buildIndex { get { return index; } }
    }

    public static class SceneManager
    {
        internal static List<string> buildList = new List<string>();
        internal static Scene active = new Scene("", -1);

        /// <summary>Raised once a scene has loaded: the host builds the scene's objects here.</summary>
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { Host.RequestScene(sceneName); }
        public static void LoadScene(int sceneBuildIndex) { Host.RequestScene(sceneBuildIndex); }

        internal static void RaiseLoaded(Scene scene) { sceneLoaded?.Invoke(scene, LoadSceneMode.Single); }

        internal static void Reset()
        {
            active = new Scene("", -1);
            sceneLoaded = null;
        }
    }
}
