// Stand-in for the Unity engine (UnityEngine): Time, Debug, PlayerPrefs, Application, Screen, Input, SystemInfo.
// Debug writes to the console; PlayerPrefs keeps values in memory and in a file on Save; Application's paths
// are folders under the working directory; there is no input device, only the taps the host feeds.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float s_Time, s_DeltaTime, s_UnscaledDeltaTime, s_UnscaledTime;
        static int s_FrameCount;
        internal static float fixedTimeInternal;
        internal static float s_LevelLoadTime;
        internal static bool s_RealClock;
        static double s_FrameStartReal;

        public static float time { get { return s_Time; } }
        public static float deltaTime { get { return s_DeltaTime; } }
        public static float unscaledTime { get { return s_UnscaledTime; } }
        public static float unscaledDeltaTime { get { return s_UnscaledDeltaTime; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get { return s_FrameCount; } }
        // Frames driven by the real clock (EngineHost.Frame) read the clock; frames stepped with a fixed delta
        // (EngineHost.Step) count the stepped time, so that timeouts pass as the steps do.
        public static float realtimeSinceStartup
        {
            get { return s_UnscaledTime + (s_RealClock ? (float)(EngineHost.RealTime - s_FrameStartReal) : 0f); }
        }

        internal static void BeginFrame(float dt)
        {
            s_FrameCount++;
            s_FrameStartReal = EngineHost.RealTime;
            s_UnscaledDeltaTime = dt;
            s_UnscaledTime += dt;
            // The delta is not capped at maximumDeltaTime here, unlike Unity, where deltaTime
            // never exceeds it.
            s_DeltaTime = dt * timeScale;
            s_Time += s_DeltaTime;
        }

        internal static void Reset()
        {
            s_Time = s_DeltaTime = s_UnscaledDeltaTime = s_UnscaledTime = fixedTimeInternal = s_LevelLoadTime = 0f;
            s_FrameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {

        public static void Log(object message) { Console.Out.WriteLine(Str(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Str(message)); }
        public static void LogWarning(object message, Object context) { LogWarning(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + Str(message)); }
        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogException(Exception exception) { LogException(exception, null); }

        public static void LogException(Exception exception, Object context)
        {
            if (EngineHost.Exceptions.Count < 10000) EngineHost.Exceptions.Add(exception);
            Console.Error.WriteLine("Exception: " + exception);
        }

        /// <summary>
        /// These draw nothing in this stub; Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }

        static string Str(object message) { return message == null ? "Null" : message.ToString(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> s_Values;

        static string FilePath { get { return Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs", "prefs.txt"); } }

        // Read back from the file on first use.
        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null) return s_Values;
                s_Values = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return s_Values;
                foreach (string line in File.ReadAllLines(FilePath))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    string key = Unescape(p[1]), val = Unescape(p[2]);
                    switch (p[0])
                    {
                        case "i": s_Values[key] = int.Parse(val); break;
                        case "f": s_Values[key] = float.Parse(val, System.Globalization.CultureInfo.InvariantCulture); break;
                        default: s_Values[key] = val; break;
                    }
                }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return Values.TryGetValue(key, out v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string s ? s : defaultValue; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            List<string> lines = new List<string>();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string val = kv.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                lines.Add(type + "\t" + Escape(kv.Key) + "\t" + Escape(val));
            }
            File.WriteAllLines(FilePath, lines);
        }
    }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public static class Application
    {
        internal static string s_LoadedLevelName = "";
        static readonly List<string> s_Levels = new List<string>();

        static string Folder(string name)
        {
            string path = Path.Combine(Directory.GetCurrentDirectory(), "AppData", name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string dataPath { get { return Folder("Data"); } }
        public static string streamingAssetsPath { get { return Folder("StreamingAssets"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }

        /// <summary>
        /// Always a local network in this stub; Unity reports the device's actual connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }


        public static int loadedLevel
        {
            get
            {
                int i = s_Levels.IndexOf(s_LoadedLevelName);
                if (i < 0) { s_Levels.Add(s_LoadedLevelName); i = s_Levels.Count - 1; }
                return i;
            }
        }


        // The level is loaded at the end of the frame: objects not kept by DontDestroyOnLoad go, then the host's
        // EngineHost.SceneLoader builds the level's objects.
        public static void LoadLevel(string name) { Scene.s_PendingLevel = name; }

        public static void LoadLevel(int index) { LoadLevel(index < s_Levels.Count ? s_Levels[index] : index.ToString()); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            LoadLevel(name);
            return new AsyncOperation();
        }

        public static void LoadLevelAdditive(string name) { EngineHost.SceneLoader?.Invoke(name); }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            LoadLevelAdditive(name);
            return new AsyncOperation();
        }

        public static void Quit()
        {
            PlayerPrefs.Save();
            EngineHost.QuitRequested = true;
        }

    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed size here; Unity reports the actual screen or window size.
        /// </summary>
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Always false in this stub; Unity reports what the graphics hardware supports.
        /// </summary>
        public static bool supportsImageEffects { get { return false; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    // No input device: nothing is pressed and no finger touches, except a tap the host feeds (EngineHost.Tap):
    // one finger (and mouse button 0) pressed at the tapped point for one frame and released the next.
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }

        // The frame of a fed tap's press (its release is the frame after); 0 when none is fed.
        internal static int s_TapFrame;
        internal static Collider s_TapCollider;

        // 1 on the tap's press frame, 2 on its release frame, else 0.
        internal static int TapStage
        {
            get
            {
                if (s_TapFrame == 0) return 0;
                if (Time.frameCount == s_TapFrame) return 1;
                if (Time.frameCount == s_TapFrame + 1) return 2;
                return 0;
            }
        }

        public static int touchCount { get { return TapStage == 0 ? 0 : 1; } }

        public static Touch GetTouch(int index)
        {
            if (index != 0 || TapStage == 0) throw new ArgumentException("Index out of bounds.");
            return new Touch { position = new Vector2(mousePosition.x, mousePosition.y), phase = TapStage == 1 ? TouchPhase.Began : TouchPhase.Ended };
        }
        public static bool GetMouseButton(int button) { return button == 0 && TapStage == 1; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && TapStage == 1; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && TapStage == 2; }
        public static bool GetKey(KeyCode key) { return false; }
        public static bool GetKey(string name) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
        public static bool GetKeyDown(string name) { return false; }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetKeyUp(string name) { return false; }
        /// <summary>
        /// Any name gives 0 here, unlike Unity, which throws for an axis not set up in the input
        /// settings.
        /// </summary>
        public static float GetAxis(string axisName) { return 0f; }
    }
}
