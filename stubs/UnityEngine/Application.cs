// Stand-in for the Unity engine's Application, Screen, Debug, Random, Resources and Camera:
// what the scripts read from the device, recorded quits and opened addresses, console logging.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public enum SystemLanguage { English, Spanish, Portuguese, French, German, Chinese, ChineseSimplified, ChineseTraditional, Unknown }
    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static readonly List<string> openedUrls = new List<string>();
        public static bool quitRequested;
        public static int targetFrameRate = -1;
        public static string unityVersion = "stand-in";
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;

        /// <summary>Read from the current culture, as a device reports its language.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo c = CultureInfo.CurrentUICulture;
                switch (c.TwoLetterISOLanguageName)
                {
                    case "en": return SystemLanguage.English;
                    case "es": return SystemLanguage.Spanish;
                    case "pt": return SystemLanguage.Portuguese;
                    case "fr": return SystemLanguage.French;
                    case "de": return SystemLanguage.German;
                    case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                    default: return SystemLanguage.Unknown;
                }
            }
        }

        /// <summary>
        /// Quit only sets quitRequested; the program keeps running, unlike Unity, which closes the
        /// player.
        /// </summary>
        public static void Quit() { quitRequested = true; Console.WriteLine("[Application.Quit]"); }
        /// <summary>
        /// The address is recorded and printed but never opened, unlike Unity, which hands it to
        /// the system browser.
        /// </summary>
        public static void OpenURL(string url) { openedUrls.Add(url); Console.WriteLine("[Application.OpenURL] " + url); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Debug
    {
        public static bool quiet;
        public static void Log(object message) { if (!quiet) Console.WriteLine("[log] " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("[error] " + message); }
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Resources
    {
        /// <summary>Loads a file under the build's Resources folder: images as a Texture2D, others as a TextAsset.</summary>
        public static Object Load(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.Exists(dir) ? Array.Find(Directory.GetFiles(dir, "*", SearchOption.AllDirectories),
                f => Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/') == path) : null;
            if (file == null) return null;
            // An image comes back as a 1 by 1 texture with no pixel data, unlike Unity, which
            // loads the image at its real size.
            if (typeof(Texture).IsAssignableFrom(type)) return new Texture2D(1, 1) { name = Path.GetFileNameWithoutExtension(file) };
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }

    public class TextAsset : Object { public string text; }

    public class Camera : Behaviour
    {
        /// <summary>
        /// No tag is checked here, unlike Unity, which returns only a camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
    }
}
