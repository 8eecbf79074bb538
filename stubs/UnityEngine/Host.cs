// Stand-in for the Unity player: the example and the tests drive the engine stand-in through this
// class. It registers scenes, loads one, runs frames in Unity's order, sets the input, the screen
// and the platform, records what the GUI drew, and quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public const float FrameTime = 0.02f;

        internal static List<GameObject> objects;
        internal static HashSet<GameObject> kept;
        internal static List<Object> destroyQueue;
        internal static HashSet<(BoxCollider, BoxCollider)> touching;
        internal static Dictionary<string, Object> assets;
        internal static Dictionary<string, object> prefs;
        internal static string prefsFile;
        internal static string levelToLoad;
        internal static float timeScale;
        internal static System.Random random;
        internal static RuntimePlatform platform;
        internal static int width, height;
        internal static ScreenOrientation orientation;
        internal static Dictionary<string, float> axes;
        internal static HashSet<KeyCode> keys;
        internal static bool mouseUp;
        internal static Vector3 mousePosition;
        internal static List<Touch> touches;
        static List<(MonoBehaviour owner, IEnumerator routine, int frame)> coroutines;
        static Dictionary<string, (int index, Action build)> scenes;
        internal static int frame;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static Host() => Reset();

        // What the GUI drew in the last frame.
        public static List<Drawn> Shown { get; private set; }

        // The name of the scene loaded last.
        public static string Scene { get; private set; }

        // A fresh engine: no objects, scenes, preferences or input; a 1024x768 desktop screen.
        public static void Reset()
        {
            objects?.ToList().ForEach(Remove);
            objects = new List<GameObject>();
            kept = new HashSet<GameObject>();
            destroyQueue = new List<Object>();
            touching = new HashSet<(BoxCollider, BoxCollider)>();
            assets = new Dictionary<string, Object>();
            prefs = new Dictionary<string, object>();
            coroutines = new List<(MonoBehaviour, IEnumerator, int)>();
            scenes = new Dictionary<string, (int, Action)>();
            Shown = new List<Drawn>();
            prefsFile = levelToLoad = Scene = null;
            timeScale = 1;
            random = new System.Random(1);
            platform = RuntimePlatform.LinuxPlayer;
            (width, height) = (1024, 768);
            orientation = ScreenOrientation.Unknown;
            axes = new Dictionary<string, float>();
            mousePosition = Vector3.zero;
            ClearEvents();
        }

        public static void AddScene(int index, string name, Action build) => scenes[name] = (index, build);

        // Builds a scene as the player does at start-up: no OnLevelWasLoaded.
        public static void Load(string name)
        {
            Scene = name;
            scenes[name].build();
        }

        public static GameObject Prefab(string name) => new GameObject(name, false);

        // The file that PlayerPrefs.Save writes; the preferences already in it are read.
        public static string PrefsFile
        {
            set
            {
                prefsFile = value;
                if (File.Exists(value)) PlayerPrefs.Load(value);
            }
        }

        public static void SetScreen(int screenWidth, int screenHeight) => (width, height) = (screenWidth, screenHeight);

        public static void SetPlatform(RuntimePlatform runtimePlatform) => platform = runtimePlatform;

        // Axes hold until changed; keys, clicks and touches last for the next frame.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        public static void Press(KeyCode key) => keys.Add(key);

        // The mouse moves to (x, y), in screen pixels from the bottom left, and the left button is
        // released there.
        public static void Click(float x, float y)
        {
            mousePosition = new Vector3(x, y, 0);
            mouseUp = true;
        }

        public static void Touch(TouchPhase phase, float x, float y) => touches.Add(new Touch { phase = phase, position = new Vector2(x, y) });

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Frame();
        }

        // One frame in Unity's order. As in Unity, while Time.timeScale is 0 no FixedUpdate runs
        // and the physics sends no trigger or collision messages.
        public static void Frame()
        {
            frame++;
            foreach (MonoBehaviour script in Scripts().Where(s => !s.started && s.enabled))
            {
                script.started = true;
                Call(script, "Start");
            }
            if (timeScale != 0)
            {
                Tell("FixedUpdate");
                Physics.Step();
            }
            Tell("Update");
            Resume(false);
            Tell("LateUpdate");
            Shown = new List<Drawn>();
            Tell("OnGUI");
            Resume(true);
            destroyQueue.ForEach(Remove);
            destroyQueue.Clear();
            if (levelToLoad != null)
            {
                objects.Except(kept).ToList().ForEach(Remove);
                Load(levelToLoad);
                levelToLoad = null;
                Scripts().ForEach(s => Call(s, "OnLevelWasLoaded", scenes[Scene].index));
            }
            ClearEvents();
        }

        // As the Unity player does, quitting sends OnApplicationQuit, then saves the preferences.
        public static void Quit()
        {
            Scripts().ForEach(s => Call(s, "OnApplicationQuit"));
            PlayerPrefs.Save();
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        static void Tell(string message) => Scripts().ForEach(s => { if (s.started && s.enabled) Call(s, message); });

        static void ClearEvents()
        {
            keys = new HashSet<KeyCode>();
            touches = new List<Touch>();
            mouseUp = false;
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is GameObject o)
            {
                o.components.ForEach(c => c.destroyed = true);
                objects.Remove(o);
                kept.Remove(o);
            }
            else if (target is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }

        // Messages are found by name, private methods too.
        internal static object Call(MonoBehaviour script, string message, params object[] args)
        {
            Type type = script.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>()) Call(script, message, args);
        }

        internal static void Run(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, frame));
        }

        // Coroutines that yielded null or a number resume after Update on a later frame; those
        // waiting on WaitForEndOfFrame resume after the GUI pass.
        static void Resume(bool endOfFrame)
        {
            foreach (var c in coroutines.Where(c => c.routine.Current is WaitForEndOfFrame ? endOfFrame : !endOfFrame && c.frame < frame).ToList())
            {
                coroutines.Remove(c);
                if (!c.owner.destroyed) Run(c.owner, c.routine);
            }
        }

        internal static Type ComponentType(string name) => AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
    }
}
