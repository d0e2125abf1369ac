// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs (kept in a file), Resources
// (text assets beside the build output), Application and SceneManager (scene loading through
// Engine), AsyncOperation, yield instructions and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static double scaledTime, realTime;
        public static float time { get { return (float)scaledTime; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)realTime; } }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            realTime += dt;
            deltaTime = dt * timeScale;
            scaledTime += deltaTime;
        }

        internal static void Reset()
        {
            scaledTime = realTime = 0;
            deltaTime = unscaledDeltaTime = 0;
            timeScale = 1f;
        }
    }

    /// <summary>
    /// Only these keys exist, and their numbers are not Unity's, where Escape is 27, so int casts
    /// of key codes do not match Unity.
    /// </summary>
    public enum KeyCode { None, Escape, Q, P, O }

    /// <summary>Input state; the host sets it (Press, Release, Click, SetAxis) and it lasts a frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        static readonly HashSet<int> mouseDown = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode k) { return held.Contains(k); }
        public static bool GetKeyDown(KeyCode k) { return down.Contains(k); }
        public static bool GetMouseButtonDown(int button) { return mouseDown.Contains(button); }
        public static float GetAxis(string name) { return axes.TryGetValue(name, out var v) ? v : 0f; }

        public static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        public static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        public static void Click(int button) { mouseDown.Add(button); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            mouseDown.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            axes.Clear();
        }
    }

    /// <summary>Kept in a file whose path the host chooses, so progress lasts between runs.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string path;

        /// <summary>Host: the file the prefs live in (read now, written on each change).</summary>
        public static string FilePath
        {
            get { return path; }
            set
            {
                path = value;
                values = new Dictionary<string, string>();
                if (path != null && File.Exists(path))
                    foreach (var line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
            }
        }

        static Dictionary<string, string> Values { get { return values ?? (values = new Dictionary<string, string>()); } }

        /// <summary>Host: every pref, for the trace.</summary>
        public static IDictionary<string, string> All { get { return new SortedDictionary<string, string>(Values, StringComparer.Ordinal); } }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        /// <summary>
        /// Prefs are kept as text, so a key set by SetString to "7" reads as 7 here; Unity keeps
        /// each pref's type and would give the default.
        /// </summary>
        public static int GetInt(string key, int def = 0) { return Values.TryGetValue(key, out var v) && int.TryParse(v, out int i) ? i : def; }
        public static string GetString(string key, string def = "") { return Values.TryGetValue(key, out var v) ? v : def; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        /// <summary>
        /// Newlines become spaces here so each pref stays on one line of the file; Unity stores the
        /// string unchanged.
        /// </summary>
        public static void SetString(string key, string value) { Set(key, value.Replace("\n", " ")); }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        /// <summary>A TextAsset from Resources/&lt;path&gt;.txt beside the build output, or null.</summary>
        public static Object Load(string path)
        {
            // Only Resources/<path>.txt is looked for and only a TextAsset is made; Unity loads
            // any asset type from Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (!File.Exists(file)) return null;
            return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        /// <summary>The host switches it with "offline on|off".</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void Quit()
        {
            Engine.Output("[quit]");
            Engine.QuitRequested = true;
        }

        public static void LoadLevel(int index) { SceneManagement.SceneManager.LoadScene(index); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return AsyncOperation.Queue(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return AsyncOperation.Queue(name, true); }
    }

    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>Progress climbs to 0.9 over a few frames, then waits for allowSceneActivation;
    /// later operations wait for earlier ones.</summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        internal bool additive;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation = true;

        internal static AsyncOperation Queue(string name, bool additive)
        {
            var op = new AsyncOperation { additive = additive };
            if (name != null && Engine.HasScene(name)) op.sceneName = name;
            else if (name != null) Debug.LogError("Scene '" + name + "' couldn't be loaded: the host has no such scene");
            Engine.asyncLoads.Add(op);
            return op;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output("[log] " + message); }
        public static void LogError(object message) { Engine.Output("[error] " + message); }
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing here; Unity draws the sphere in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int index)
        {
            string name = Engine.NameOf(index);
            if (name != null) Engine.RequestLoad(name);
        }

        public static void LoadScene(string name) { Engine.RequestLoad(name); }

    }
}
