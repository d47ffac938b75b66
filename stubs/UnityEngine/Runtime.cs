// Stand-in for Unity's runtime statics: Time, Input, Screen, Application, PlayerPrefs, Debug, inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class CreateAssetMenuAttribute : Attribute { public string fileName, menuName; }

    public static class Time
    {
        public static float fixedStep = 0.02f;
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Every frame here lasts exactly fixedStep scaled by timeScale, where Unity measures the
        /// real frame time. With timeScale 0.5, each Advance adds 0.01 to time and 0.02 to
        /// unscaledTime.
        /// </summary>
        public static float deltaTime => fixedStep * timeScale;
        public static float timeScale { get; set; } = 1;
        internal static void Advance() { time += deltaTime; unscaledTime += fixedStep; }
        internal static void Reset() { time = 0; unscaledTime = 0; timeScale = 1; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition => Host.MousePosition;
        public static Vector2 mouseScrollDelta => Host.ScrollDelta;
        public static int touchCount => Host.Touches.Length;
        public static Touch GetTouch(int i) => i >= 0 && i < touchCount ? Host.Touches[i] : throw new ArgumentException("Index out of bounds.");
        public static bool GetKey(KeyCode k) => Host.held.Contains(k);
        public static bool GetKeyDown(KeyCode k) => Host.down.Contains(k);
        public static bool GetKeyDown(string name) => GetKeyDown(KeyNames.Parse(name));
        public static bool GetMouseButton(int b) => Host.mouseHeld[b];
        public static bool GetMouseButtonDown(int b) => Host.mouseDown[b];
        /// <summary>
        /// An axis name the host has no value for gives 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string name) => Host.Axes.TryGetValue(name, out var v) ? v : 0;
    }

    /// <summary>Unity's key names ("s", "space", "left ctrl", "1") to KeyCodes.</summary>
    public static class KeyNames
    {
        public static KeyCode Parse(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            if (n.Length == 1 && char.IsDigit(n[0])) return KeyCode.Alpha0 + (n[0] - '0');
            // Aliases such as "esc", "ctrl" and "shift" are accepted here, as are the enum-name
            // fallback below, though Unity's key-name table rejects these names.
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "escape": case "esc": return KeyCode.Escape;
                case "backspace": return KeyCode.Backspace;
                case "delete": return KeyCode.Delete;
                case "tab": return KeyCode.Tab;
                case "left ctrl": case "ctrl": case "leftcontrol": return KeyCode.LeftControl;
                case "right ctrl": case "rightcontrol": return KeyCode.RightControl;
                case "left shift": case "shift": case "leftshift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
                case "left alt": case "alt": return KeyCode.LeftAlt;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "=": case "equals": return KeyCode.Equals;
                case "-": case "minus": return KeyCode.Minus;
            }
            if (Enum.TryParse<KeyCode>(name.Replace(" ", ""), true, out var k)) return k;
            throw new ArgumentException($"Input Key named: {name} is unknown");
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand, LeftCommand,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Screen
    {
        /// <summary>
        /// Width and height start at 1920 by 1080 and can be set here, whereas Unity's Screen.width
        /// and height are read-only and report the real display.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static bool fullScreen { get; set; }
        public static Rect safeArea => new Rect(0, 0, width, height);
    }

    public static class Application
    {
        public static RuntimePlatform platform => Host.Platform;
        public static string version => Host.Version;
        public static string productName => "Companion";
        public static string companyName => "Companion";
        public static string persistentDataPath
        {
            get
            {
                string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
                // On Android the scripts take the shared storage as the part before "Android".
                string p = platform == RuntimePlatform.Android ? Path.Combine(home, "Android", "data", "com." + companyName + "." + productName, "files")
                    : Path.Combine(home, ".local", "share", companyName, productName);
                // Every platform except Android gets this home-relative folder here, while Unity
                // uses a per-platform location (on Linux, under .config/unity3d).
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Reachability is always the local network here, and OpenURL below only prints the link
        /// instead of opening it.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static void OpenURL(string url) => Host.Print("OpenURL: " + url);
        public static void Quit() { Host.Print("Application.Quit"); Host.Quit(); }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
    }

    /// <summary>Kept in a file under persistentDataPath, one key a line.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('\t');
                        if (i > 0) values[Uri.UnescapeDataString(line[..i])] = Uri.UnescapeDataString(line[(i + 1)..]);
                    }
                return values;
            }
        }
        internal static void Reload() => values = null;
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(kv => Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value)));
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static string GetString(string key, string def = "") => Values.TryGetValue(key, out var v) ? v : def;
        /// <summary>
        /// Each SetString and DeleteKey rewrites the whole file at once here, whereas Unity writes
        /// only on Save or on quitting.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed;
        internal int scene = -1;
        internal virtual void Step()
        {
            if (progress < 0.9f) { progress = 0.9f; return; }
            if (!allowSceneActivation) return;
            Host.loads.Remove(this);
            Host.LoadNow(scene);
            progress = 1; isDone = true;
            completed?.Invoke(this);
        }
        internal void Finish() { progress = 1; isDone = true; completed?.Invoke(this); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
        public static void LoadScene(int index) => LoadSceneAsync(index);
        public static AsyncOperation LoadSceneAsync(int index)
        {
            var op = new AsyncOperation { scene = index };
            Host.loads.Add(op);
            return op;
        }
    }
}
