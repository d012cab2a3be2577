// Stand-in for the Unity engine: the player loop and the host-facing API (not a Unity class).
// The host steps frames, feeds input, sends focus, pause and native messages, registers prefabs
// and scenes, sets platform facts, unloads the scene and reads what was recorded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const int FixedPhase = 0, UpdatePhase = 1, EndOfFramePhase = 2;
        internal static int frameCount, phase, fixedSteps;
        internal static float fixedTime;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(GameObject go, float time)> destroys = new List<(GameObject, float)>();
        internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static string sceneToLoad;

        public const float FrameTime = 1f / 60f;
        public static string persistentDataPath = System.IO.Path.GetTempPath();
        // As a device's language, from LC_ALL, else LANG: one that begins with "zh" is Chinese.
        public static SystemLanguage systemLanguage = Locale.StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
        /// <summary>
        /// Any locale not beginning with "zh", or none at all, gives English, whereas Unity reports
        /// the device's own language from its full list of languages.
        /// </summary>
        static string Locale
        {
            get
            {
                string all = Environment.GetEnvironmentVariable("LC_ALL");
                return string.IsNullOrEmpty(all) ? Environment.GetEnvironmentVariable("LANG") ?? "" : all;
            }
        }
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int screenWidth = 720, screenHeight = 1280;
        public static bool quiet;

        // What the game did that has no other trace: logs, exceptions, Android bridge calls,
        // opened URLs, reported scores, played sounds, requested scenes.
        public static readonly List<string> log = new List<string>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static readonly List<string> androidCalls = new List<string>();
        public static readonly List<string> openedUrls = new List<string>();
        public static readonly List<long> reportedScores = new List<long>();
        public static readonly List<string> sounds = new List<string>();
        public static readonly List<string> requestedScenes = new List<string>();

        public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o.activeInHierarchy).ToList(); } }

        public static void RegisterPrefab(GameObject prefab)
        {
            prefab.isAsset = true;
            prefab.SetActiveQuietly(true);
            prefabs[prefab.name] = prefab;
        }

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        public static void LoadScene(string name)
        {
            Unload();
            requestedScenes.Add(name);
            scenes[name]();
        }

        internal static bool RequestScene(string name)
        {
            requestedScenes.Add(name);
            if (!scenes.ContainsKey(name)) return false;
            sceneToLoad = name;
            return true;
        }

        // Destroys the scene as on quitting, and resets the engine's own state.
        public static void Unload()
        {
            foreach (GameObject go in objects.ToList())
                if (go.transform.parent == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            destroys.Clear();
            prefabs.Clear();
            frameCount = fixedSteps = 0;
            fixedTime = 0;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            PlayerPrefs.Reload();
            foreach (var list in new IList[] { log, exceptions, androidCalls, openedUrls, reportedScores, sounds, requestedScenes })
                list.Clear();
        }

        // Input, as a touch in screen pixels (origin bottom left).
        public static void Touch(string kind, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (kind == "down") Input.buttonDown = true;
            if (kind == "up") Input.buttonUp = true;
        }

        public static void Key(KeyCode key) { Input.keysDown.Add(key); }

        public static void Focus(bool focus) { Broadcast("OnApplicationFocus", focus); }
        public static void Pause(bool pause) { Broadcast("OnApplicationPause", pause); }

        // As the native side's UnitySendMessage: a public method on the named object, with a string.
        public static bool SendMessage(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) return false;
            // Only the first component with a public method of that name is called, whereas
            // Unity's SendMessage calls the method on every MonoBehaviour of the object, private
            // methods included.
            foreach (Component c in go.components.ToList())
            {
                MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
                if (m == null) continue;
                Invoke(c, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
                return true;
            }
            return false;
        }

        // A tap on the named object's button.
        public static bool Press(string objectName)
        {
            UI.Button button = GameObject.Find(objectName)?.GetComponent<UI.Button>();
            if (button == null || !button.interactable || !button.enabled) return false;
            button.onClick.Invoke();
            return true;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = Mathf.RoundToInt(seconds / FrameTime); i < n; i++) Frame();
        }

        // Runs frames until the condition holds; false when it did not within the time.
        public static bool RunUntil(Func<bool> condition, float maxSeconds)
        {
            for (float t = 0; t < maxSeconds; t += FrameTime)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            fixedTime += Time.deltaTime;
            // Inside these fixed steps Time.time still holds the previous frame's value, since it
            // is advanced only after them; in Unity, Time.time reads as the fixed time when called
            // from FixedUpdate.
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                phase = FixedPhase;
                float dt = Time.deltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Broadcast("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                fixedSteps++;
                Resume(FixedPhase);
                Time.deltaTime = dt;
            }
            Time.time += Time.deltaTime;
            phase = UpdatePhase;
            // Start runs here, after this frame's fixed steps, and Broadcast skips behaviours not
            // yet started, so a new behaviour misses FixedUpdate on its first frame; Unity calls
            // Start ahead of the first FixedUpdate.
            foreach (MonoBehaviour b in Behaviours())
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            Broadcast("Update");
            Resume(UpdatePhase);
            // OnGUI is sent once a frame here, whereas Unity sends it at least once for layout and
            // once for repaint, and again for each input event.
            Broadcast("OnGUI");
            UI.Graphic.RebuildDirty();
            phase = EndOfFramePhase;
            Resume(EndOfFramePhase);
            var due = destroys.Where(d => d.time <= Time.time).ToList();
            destroys.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) DestroyNow(d.go);
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                LoadScene(name);
            }
        }

        static void Resume(int p)
        {
            coroutines.RemoveAll(c => c.done);
            foreach (Coroutine co in coroutines.ToList())
                if (!co.done && co.Ready(p)) co.Step();
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToList())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is MonoBehaviour b) list.Add(b);
            return list;
        }

        static void Broadcast(string message, params object[] args)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.isActiveAndEnabled && !b.destroyed && (b.started || message.StartsWith("OnApplication")))
                    Send(b, message, args);
        }

        // Calls a message by name whatever its access, with or without its argument.
        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Method(c.GetType(), message);
            if (m == null) return null;
            return Invoke(c, m, m.GetParameters().Length == args.Length ? args : null);
        }

        static MethodInfo Method(Type type, string message)
        {
            if (methods.TryGetValue((type, message), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
            return methods[(type, message)] = found;
        }

        static object Invoke(Component c, MethodInfo m, object[] args)
        {
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.awoken) return;
            b.awoken = true;
            Send(b, "Awake");
            if (b.enabled && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        // Awake and OnEnable, or OnDisable, through the hierarchy whose activity changed.
        internal static void ActivationChanged(GameObject go, bool active)
        {
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour b) || b.destroyed) continue;
                if (active && !b.awoken) Wake(b);
                else if (b.enabled) Send(b, active ? "OnEnable" : "OnDisable");
                if (!active) b.StopAllCoroutines();
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) ActivationChanged(child.gameObject, active);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components)
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (active && b.enabled) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                    b.StopAllCoroutines();
                }
            go.transform._parent?.children.Remove(go.transform);
            objects.Remove(go);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
        }
    }
}
