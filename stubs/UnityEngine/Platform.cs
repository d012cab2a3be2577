// Stand-in for the Unity engine: the platform. Application, Time, Input, GUI, PlayerPrefs (kept in
// a file under persistentDataPath), Resources (prefabs the host registered), Debug (to standard
// error), WWW (a real HTTP GET), Social (records reported scores), and AndroidJavaClass and
// AndroidJavaObject, which stand in for the Android activity: they record and print each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum KeyCode { None, Escape }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath { get { return Engine.persistentDataPath; } }
        public static SystemLanguage systemLanguage { get { return Engine.systemLanguage; } }
        public static NetworkReachability internetReachability { get { return Engine.internetReachability; } }

        public static void OpenURL(string url) { Engine.openedUrls.Add(url); Debug.Log("OpenURL " + url); }

        public static void LoadLevel(string name)
        {
            if (!Engine.RequestScene(name))
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }
    }

    public static class Time
    {
        public static float time, deltaTime, timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public static class Input
    {
        internal static bool buttonDown, buttonUp;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        public static bool multiTouchEnabled { get; set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && buttonUp; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        internal static void EndFrame() { buttonDown = buttonUp = false; keysDown.Clear(); }
        internal static void Reset() { EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class GUI
    {
        // True in the frame a click is released inside the rect (GUI rects start top left).
        public static bool Button(Rect rect, string text)
        {
            Vector3 m = Input.mousePosition;
            return Input.buttonUp && rect.Contains(new Vector2(m.x, Screen.height - m.y));
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File)
                        ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
                        : new Dictionary<string, string>();
                return values;
            }
        }

        internal static void Reload() { values = null; }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Values[key]) : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return HasKey(key) ? Values[key] : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static void SetString(string key, string value) { Set(key, value); }

        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
        }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("" + message); }
        public static void LogError(object message) { Write("Error: " + message); }

        public static void LogException(Exception e)
        {
            Engine.exceptions.Add(e);
            Write("Exception: " + e);
        }

        static void Write(string line)
        {
            Engine.log.Add(line);
            if (!Engine.quiet) Console.Error.WriteLine(line);
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url) { request = client.GetStringAsync(url); }

        public bool isDone { get { return request.IsCompleted; } }
        public string text { get { return request.IsCompletedSuccessfully ? request.Result : ""; } }
        public string error
        {
            get { return request.IsFaulted ? request.Exception.InnerException.Message : request.IsCanceled ? "timed out" : null; }
        }
    }

    public static class Social
    {
        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Engine.reportedScores.Add(score);
            callback?.Invoke(true);
        }
    }

    public class AndroidJavaObject
    {
        protected string className;

        public AndroidJavaObject(string className) { this.className = className; }

        public T GetStatic<T>(string field)
        {
            return (T)(object)new AndroidJavaObject(className + "." + field);
        }

        public void Call(string method, params object[] args)
        {
            string call = method + "(" + string.Join(",", args.Select(a => "" + a)) + ")";
            Engine.androidCalls.Add(call);
            Debug.Log("Android " + className + "." + call);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) { Application.LoadLevel(name); }
    }
}
