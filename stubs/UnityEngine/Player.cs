// Stand-in for the Unity engine: time, the application, the screen, input, saved preferences and
// resources. Their state lives in Host, which sets it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime => Host.FrameTime * timeScale;

        public static float timeScale { get => Host.timeScale; set => Host.timeScale = value; }

        public static int frameCount => Host.frame;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WP8Player, BB10Player, BlackBerryPlayer = BB10Player }

    public static class Application
    {
        public static RuntimePlatform platform => Host.platform;

        // The level loads at the end of the frame.
        public static void LoadLevel(string name) => Host.levelToLoad = name;
    }

    public enum ScreenOrientation { Unknown, LandscapeLeft }

    public static class Screen
    {
        public static int width => Host.width;

        public static int height => Host.height;

        public static ScreenOrientation orientation { get => Host.orientation; set => Host.orientation = value; }
    }

    public enum KeyCode { Space, JoystickButton0, JoystickButton1, JoystickButton7, JoystickButton9 }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out float value) ? value : 0;

        // A key pressed for the frame is both down and up in it.
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);

        public static bool GetKeyUp(KeyCode key) => Host.keys.Contains(key);

        public static bool GetMouseButtonUp(int button) => button == 0 && Host.mouseUp;

        public static Vector3 mousePosition => Host.mousePosition;

        public static int touchCount => Host.touches.Count;

        public static Touch GetTouch(int index) => Host.touches[index];

        public static bool multiTouchEnabled { get; set; }
    }

    public static class PlayerPrefs
    {
        public static int GetInt(string key) => Host.prefs.TryGetValue(key, out object v) && v is int i ? i : 0;

        public static float GetFloat(string key) => Host.prefs.TryGetValue(key, out object v) && v is float f ? f : 0;

        public static string GetString(string key) => Host.prefs.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => Host.prefs[key] = value;

        public static void SetFloat(string key, float value) => Host.prefs[key] = value;

        public static void SetString(string key, string value) => Host.prefs[key] = value;

        // Writes the preferences to the host's file, a line each: type, key and value.
        public static void Save()
        {
            if (Host.prefsFile == null) return;
            File.WriteAllLines(Host.prefsFile, Host.prefs.Select(p => p.Value.GetType().Name + "\t" + p.Key + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        internal static void Load(string file)
        {
            foreach (string[] line in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
            {
                Host.prefs[line[1]] = line[0] == "Int32" ? int.Parse(line[2], CultureInfo.InvariantCulture)
                    : line[0] == "Single" ? float.Parse(line[2], CultureInfo.InvariantCulture) : (object)line[2];
            }
        }
    }

    public static class Resources
    {
        // From the Resources folder beside the program: NAME.prefab is a prefab, a component a line by
        // type name, "trigger" after a collider that is one; NAME.png is a sprite.
        public static Object Load(string path)
        {
            if (Host.assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path), name = Path.GetFileName(path);
            if (File.Exists(file + ".prefab"))
            {
                GameObject prefab = new GameObject(name, false);
                foreach (string[] words in File.ReadAllLines(file + ".prefab").Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0))
                {
                    Component c = prefab.AddComponent(Host.ComponentType(words[0]));
                    if (words.Contains("trigger")) ((Collider)c).isTrigger = true;
                }
                asset = prefab;
            }
            else if (File.Exists(file + ".png"))
            {
                asset = new Sprite { name = name };
            }
            return Host.assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class WWWForm
    {
        readonly List<byte> bytes = new List<byte>();

        // The binary fields' bytes one after another; this stand-in sends no multipart body.
        public byte[] data => bytes.ToArray();

        public void AddBinaryData(string fieldName, byte[] contents) => bytes.AddRange(contents);
    }

    public sealed class WaitForEndOfFrame { }
}
