// Stand-in for the game engine's runtime services: Time, Input, Screen, Debug, Application, PlayerPrefs,
// Resources, JsonUtility, SceneManager and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static event Action quitting;
        /// <summary>
        /// This is a fixed string, whereas Unity returns the version set in the project.
        /// </summary>
        public static string version { get { return "1.0"; } }

        public static string persistentDataPath {
            get {
                var path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TowerDefence");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Nothing exits here, and the process keeps running after the log line, the save and the
        /// quitting event.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            PlayerPrefs.Save();
            if (quitting != null) quitting();
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> store;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Data {
            get {
                if (store == null)
                    store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, int>>(File.ReadAllText(FilePath)) : new Dictionary<string, int>();
                return store;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Data.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Data[key] = value; }
        public static void DeleteAll() { store = new Dictionary<string, int>(); }
        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        /// <summary>
        /// Only text files come back as TextAsset, so any other T gives null, whereas Unity loads
        /// any asset type.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var dir = Path.Combine(Path.GetDirectoryName(typeof(Resources).Assembly.Location), "Resources");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, path + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = path } as T;
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return EngineHost.objects.SelectMany(g => g.components.Cast<Object>().Prepend(g)).OfType<T>().ToArray();
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }

    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { }
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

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
    }

    public static class SceneManager
    {
        static string active = "";

        public static Scene GetActiveScene() { return new Scene { name = active }; }

        /// <summary>
        /// Only the name is recorded, and objects that are already loaded stay in place, whereas
        /// Unity unloads the current scene and loads the new one.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            active = sceneName;
            Debug.Log("LoadScene " + sceneName);
        }
    }
}
