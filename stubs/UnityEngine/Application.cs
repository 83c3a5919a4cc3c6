// Stand-in for the Unity engine: the application, scenes, stored preferences, the console and
// the attributes that the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set by the host: whether it is the editor, and whether it plays.</summary>
        public static bool isEditor { get; set; }
        public static bool isPlaying { get; set; } = true;

        /// <summary>
        /// Quits even in the editor, unlike Unity, which ignores Quit there.
        /// </summary>
        public static void Quit() { Engine.quit = true; }
        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(Engine.scenes[index]); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    /// <summary>Kept in the JSON file that PLAYER_PREFS_FILE names (playerprefs.json by default).</summary>
    public static class PlayerPrefs
    {
        static string __file { get { return Environment.GetEnvironmentVariable("PLAYER_PREFS_FILE") ?? "playerprefs.json"; } }

        static Dictionary<string, int> __Read()
        {
            return File.Exists(__file) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(__file)) : new Dictionary<string, int>();
        }

        static void __Write(Dictionary<string, int> prefs) { File.WriteAllText(__file, JsonConvert.SerializeObject(prefs)); }

        public static bool HasKey(string key) { return __Read().ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return __Read().TryGetValue(key, out int v) ? v : defaultValue; }

        public static void SetInt(string key, int value)
        {
            var prefs = __Read();
            prefs[key] = value;
            __Write(prefs);
        }

        public static void DeleteKey(string key)
        {
            var prefs = __Read();
            prefs.Remove(key);
            __Write(prefs);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class PropertyAttribute : Attribute { }

    public class RangeAttribute : PropertyAttribute
    {
        /// <summary>
        /// Drops min and max, which Unity keeps in public fields.
        /// </summary>
        public RangeAttribute(float min, float max) { }
    }

    public class SpaceAttribute : PropertyAttribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene changes at the start of the next frame.</summary>
        public static void LoadScene(string name) { Engine.pendingScene = name; }
    }
}
