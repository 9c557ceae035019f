// Stand-in for Unity's runtime services (UnityEngine: Time, Application, PlayerPrefs, Debug, Screen, Input, WWW,
// Texture2D, the inspector attributes; UnityEngine.SceneManagement), backed by the EngineHost.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, Android }

    public enum KeyCode { None, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Time
    {
        public static float deltaTime => EngineHost.deltaTime;
        public static float time => (float)EngineHost.time;
        public static float timeScale { get => EngineHost.timeScale; set => EngineHost.timeScale = value; }
    }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform it runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string identifier => "com.examplestudio.armyshooter";
        /// <summary>
        /// Only stored in this stub; Unity uses it to cap the frame rate.
        /// </summary>
        public static int targetFrameRate { get; set; } = -1;

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".armyshooter");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Only prints the link, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
        public static void Quit() { Console.WriteLine("Application.Quit"); EngineHost.QuitRequested = true; }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
    }

    /// <summary>Kept in a file under persistentDataPath, so values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (var p in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                        values[Uri.UnescapeDataString(p[0])] = int.Parse(p[1]);
                return values;
            }
        }

        internal static IEnumerable<KeyValuePair<string, int>> Entries => Values.OrderBy(e => e.Key).ToList();

        /// <summary>
        /// Writes the file on every SetInt, where Unity saves on quit or on an explicit Save.
        /// </summary>
        public static void SetInt(string key, int value) { Values[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(e => Uri.EscapeDataString(e.Key) + "\t" + e.Value));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        // The host runs as a release build.
        public static bool isDebugBuild => false;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 × 720 in this stub; Unity reports the current screen.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => EngineHost.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => EngineHost.down.Contains(key);
    }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing in this stub, unlike Unity's immediate-mode GUI.
        /// </summary>
        public static void Box(Rect position, string text) { }
        public static void Label(Rect position, string text) { }
    }

    /// <summary>A real GET of an absolute http, https or file link, done when it is made; error is null on success.</summary>
    public class WWW
    {
        public string url { get; }
        public byte[] bytes { get; } = new byte[0];
        public string error { get; }
        public bool isDone => true;
        public string text => Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF');

        /// <summary>
        /// Downloads synchronously in the constructor, so isDone is always true, whereas Unity's
        /// WWW downloads in the background.
        /// </summary>
        public WWW(string url)
        {
            this.url = url;
            try
            {
                using (var client = new WebClient()) bytes = client.DownloadData(new Uri(url));
            }
            catch (Exception e) { error = e.Message; }
        }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        /// <summary>Reads a PNG's size from its header; other data gives false.</summary>
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data == null || data.Length < 24 || !data.Take(8).SequenceEqual(signature)) return false;
            width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
            height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            return true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    /// <summary>A load completes at the start of the next frame; an unknown scene loads nothing.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = EngineHost.SceneName(EngineHost.activeScene), buildIndex = EngineHost.activeScene };

        public static void LoadScene(string sceneName)
        {
            int index = EngineHost.SceneIndex(sceneName);
            if (index < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
            else LoadScene(index);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= EngineHost.SceneCount) Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
            else EngineHost.pendingScene = sceneBuildIndex;
        }
    }
}
