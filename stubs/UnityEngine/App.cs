// Stand-in for the Unity engine: Application, scenes, Debug, PlayerPrefs, Screen, Input and the device enums.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Unknown = 42
    }

    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        private static LogCallback logCallback;
        private static bool inLogCallback;
        private static string loadingLevel;

        public static bool runInBackground;
        public static int targetFrameRate = -1;

        /// <summary>
        /// These answers are fixed here. The platform is always WindowsPlayer, the game always
        /// counts as playing and the system language is always Chinese, while Unity reports the
        /// device and build it actually runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
        public static bool isPlaying { get { return true; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.Chinese; } }
        public static string loadedLevelName { get; private set; }
        public static bool isLoadingLevel { get { return loadingLevel != null; } }

        // The data folder: GAME_DATA_DIR, or data/ beside the program.
        private static string DataDir
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(AppContext.BaseDirectory, "data");
                }
                return Path.GetFullPath(dir).Replace('\\', '/').TrimEnd('/');
            }
        }

        private static string Folder(string sub)
        {
            string path = DataDir + "/" + sub;
            Directory.CreateDirectory(path);
            return path;
        }

        public static string dataPath { get { return Folder("Assets"); } }
        public static string persistentDataPath { get { return Folder("Persistent"); } }
        public static string temporaryCachePath { get { return Folder("Cache"); } }
        public static string streamingAssetsPath { get { return Folder("Assets/StreamingAssets"); } }

        public static void RegisterLogCallback(LogCallback handler)
        {
            logCallback = handler;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            LogCallback cb = logCallback;
            if (cb == null || inLogCallback)
            {
                return;
            }
            inLogCallback = true;
            try
            {
                cb(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                inLogCallback = false;
            }
        }

        public static void Quit()
        {
            if (EngineLoop.quit)
            {
                return;
            }
            EngineLoop.quit = true;
            foreach (MonoBehaviour mb in EngineLoop.behaviours.ToArray())
            {
                if (!mb.destroyed && mb.awoken)
                {
                    EngineLoop.Message(mb, "OnApplicationQuit", null, false);
                }
            }
        }

        /// <summary>
        /// The address is only logged; Unity hands it to the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }

        // Nothing is drawn here: a blank picture of the screen's size is written where the engine
        // writes the capture, a relative name in the folder above dataPath.
        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllBytes(Path.Combine(DataDir, filename), new Texture2D(Screen.width, Screen.height).EncodeToPNG());
        }

        // No camera or microphone here: the request finishes unanswered.
        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.done = true;
            return op;
        }

        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return false;
        }

        // Inside a frame the scene changes at its end, as the player does; outside a frame at once.
        public static void LoadLevel(string name)
        {
            loadingLevel = name;
            if (EngineLoop.inStep)
            {
                EngineLoop.endOfFrame.Add(() => DoLoadLevel(name, null));
            }
            else
            {
                DoLoadLevel(name, null);
            }
        }

        // Scenes are known by name; the first scene of the build, 0, is Global.
        public static void LoadLevel(int index)
        {
            if (index != 0)
            {
                Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            LoadLevel("Global");
        }

        /// <summary>
        /// Outside a frame, the scene is loaded and the operation marked done before it is even
        /// returned. Unity's asynchronous load always finishes in a later frame.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            loadingLevel = name;
            if (EngineLoop.inStep)
            {
                EngineLoop.endOfFrame.Add(() => DoLoadLevel(name, op));
            }
            else
            {
                DoLoadLevel(name, op);
            }
            return op;
        }

        // Destroys what DontDestroyOnLoad does not keep, then places the scene's own objects by the placeholder rule.
        private static void DoLoadLevel(string name, AsyncOperation op)
        {
            // What was destroyed before the load goes first, as at the end of the frame that asked.
            EngineLoop.DestroyPending();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if ((object)go.transform.parent == null && !go.keepOnLoad && !go.destroyed)
                {
                    EngineLoop.DestroyNow(go);
                }
            }
            loadedLevelName = name;
            Placeholders.LoadScene(name);
            loadingLevel = null;
            if (op != null)
            {
                op.done = true;
            }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This is always true here; in Unity it is true only in the editor and in development
        /// builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }

        private static void Write(object message, LogType type, string stackTrace)
        {
            if (type == LogType.Error || type == LogType.Warning)
            {
                stackTrace = Environment.StackTrace;
            }
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            Application.RaiseLog(text, stackTrace, type);
        }

        public static void Log(object message)
        {
            Write(message, LogType.Log, "");
        }

        /// <summary>
        /// The context object is ignored here and in the overloads below; Unity uses it only to
        /// point at that object in the editor.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Write(message, LogType.Log, "");
        }

        public static void LogWarning(object message)
        {
            Write(message, LogType.Warning, "");
        }

        public static void LogWarning(object message, Object context)
        {
            Write(message, LogType.Warning, "");
        }

        public static void LogError(object message)
        {
            Write(message, LogType.Error, "");
        }

        public static void LogError(object message, Object context)
        {
            Write(message, LogType.Error, "");
        }

        public static void LogException(Exception exception)
        {
            // The engine's own reflective calling frames are left out of the trace.
            StringBuilder trace = new StringBuilder();
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                if (line.Contains("System.Reflection.") || line.Contains("InvokeStub_"))
                {
                    continue;
                }
                trace.Append(line.TrimEnd('\r')).Append('\n');
            }
            Write(exception.GetType().Name + ": " + exception.Message, LogType.Exception, trace.ToString());
            Console.Write(trace.ToString());
        }
    }

    // Kept in a file under Application.persistentDataPath, written on each change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, object> values;

        private static string FilePath { get { return Application.persistentDataPath + "/PlayerPrefs.txt"; } }

        private static Dictionary<string, object> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, object>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                        {
                            string[] parts = line.Split('\t');
                            if (parts.Length != 3)
                            {
                                continue;
                            }
                            string key = Unescape(parts[1]);
                            string v = Unescape(parts[2]);
                            if (parts[0] == "i")
                            {
                                values[key] = int.Parse(v);
                            }
                            else if (parts[0] == "f")
                            {
                                values[key] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                values[key] = v;
                            }
                        }
                    }
                }
                return values;
            }
        }

        private static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        }

        private static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int n = 0; n < s.Length; n++)
            {
                if (s[n] == '\\' && n + 1 < s.Length)
                {
                    n++;
                    sb.Append(s[n] == 't' ? '\t' : s[n] == 'n' ? '\n' : s[n] == 'r' ? '\r' : s[n]);
                }
                else
                {
                    sb.Append(s[n]);
                }
            }
            return sb.ToString();
        }

        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        private static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        public static void SetString(string key, string value)
        {
            Set(key, value ?? "");
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is a fixed 1280 by 720 here, where Unity reports the real window or screen. The
        /// autorotate flags below are only stored, and nothing ever turns.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static bool autorotateToPortrait;
        public static bool autorotateToPortraitUpsideDown;
        public static bool autorotateToLandscapeLeft;
        public static bool autorotateToLandscapeRight;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public enum LocationServiceStatus
    {
        Stopped = 0,
        Initializing = 1,
        Running = 2,
        Failed = 3
    }

    public struct LocationInfo
    {
        public float latitude;
        public float longitude;
        public double timestamp;
    }

    // The location device reports the place that the setting GAME_LOCATION ("latitude,longitude")
    // names, read at each Start, else DefaultLocation; a setting that is no place fails the start.
    public sealed class LocationService
    {
        internal const string DefaultLocation = "39.9042,116.4074";
        private LocationServiceStatus mStatus = LocationServiceStatus.Stopped;
        private LocationInfo mData;

        /// <summary>
        /// This is always true here, where Unity asks the device's settings.
        /// </summary>
        public bool isEnabledByUser { get { return true; } }
        public LocationServiceStatus status { get { return mStatus; } }
        public LocationInfo lastData { get { return mData; } }

        /// <summary>
        /// The status goes straight to Running or Failed, with one reading taken at this moment.
        /// Unity's service passes through Initializing first and keeps updating lastData while it
        /// runs.
        /// </summary>
        public void Start()
        {
            string setting = Environment.GetEnvironmentVariable("GAME_LOCATION");
            string[] parts = (string.IsNullOrEmpty(setting) ? DefaultLocation : setting).Split(',');
            float latitude = 0f;
            float longitude = 0f;
            System.Globalization.CultureInfo inv = System.Globalization.CultureInfo.InvariantCulture;
            if (parts.Length != 2 || !float.TryParse(parts[0].Trim(), System.Globalization.NumberStyles.Float, inv, out latitude)
                || !float.TryParse(parts[1].Trim(), System.Globalization.NumberStyles.Float, inv, out longitude)
                || Math.Abs(latitude) > 90f || Math.Abs(longitude) > 180f)
            {
                Debug.LogWarning("LocationService: GAME_LOCATION is no latitude,longitude: " + setting);
                mStatus = LocationServiceStatus.Failed;
                return;
            }
            mData.latitude = latitude;
            mData.longitude = longitude;
            mData.timestamp = (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            mStatus = LocationServiceStatus.Running;
        }

        /// <summary>
        /// The accuracy and update distance are ignored.
        /// </summary>
        public void Start(float desiredAccuracyInMeters, float updateDistanceInMeters)
        {
            Start();
        }

        public void Stop()
        {
            mStatus = LocationServiceStatus.Stopped;
        }
    }

    // No keyboard or mouse here: the pointer is the finger of the gestures that the FingerGestures
    // stand-in raises, its position and whether it is down; a press is seen as down in the frame
    // that it falls in (the next one when raised between frames).
    public static class Input
    {
        private static readonly LocationService mLocation = new LocationService();
        private static Vector3 mPosition;
        private static bool mPressed;
        private static int mPressFrame = -1;

        public static LocationService location { get { return mLocation; } }
        public static Vector3 mousePosition { get { return mPosition; } }
        public static Touch[] touches { get { return mPressed ? new Touch[] { GetTouch(0) } : new Touch[0]; } }

        // The finger moved to the position (a screen point in pixels).
        internal static void Point(Vector2 position)
        {
            mPosition = new Vector3(position.x, position.y, 0f);
        }

        // The finger went down or up where it is.
        internal static void Press(bool down)
        {
            if (down && !mPressed)
            {
                mPressFrame = Time.frameCount + (EngineLoop.inStep ? 0 : 1);
            }
            mPressed = down;
        }

        public static Touch GetTouch(int index)
        {
            if (!mPressed || index != 0)
            {
                throw new ArgumentException("Index out of bounds.");
            }
            return new Touch { position = new Vector2(mPosition.x, mPosition.y) };
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && mPressFrame == Time.frameCount;
        }
    }
}
