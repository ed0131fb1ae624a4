// Stand-in for the Unity engine's player loop and its static services (Time, Input, Screen,
// Application, Debug, Random, PlayerPrefs, Resources). The class Engine is stand-in only: it is the
// part of Unity that the example program drives (build a scene, run one frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Stand-in only: the frame loop, the scene list and the lifecycle messages.</summary>
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> components = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, double next, float rate)> invokes = new List<(MonoBehaviour, string, double, float)>();
        static readonly List<(Object obj, double due)> pendingDestroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int order;
        static bool building;
        static int? levelToLoad;
        static AsyncOperation loading;
        static Collider2D underPointer;

        public static int CurrentScene { get; private set; } = -1;
        public static bool QuitRequested { get; internal set; }
        public static int FrameCount { get; private set; }
        internal static double time;

        /// <summary>Forgets every object, prefab and timer: a fresh engine, as at program start.</summary>
        public static void Reset()
        {
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); pendingDestroys.Clear();
            prefabs.Clear(); builders.Clear();
            time = 0; FrameCount = 0; Time.timeScale = 1; Time.deltaTime = FrameStep; QuitRequested = false; CurrentScene = -1;
            levelToLoad = null; loading = null; underPointer = null;
            Input.Reset(); PlayerPrefs.Reload();
        }

        public static void SetSceneBuilder(int index, Action build) => builders[index] = build;

        /// <summary>Destroys the current scene, builds scene index and wakes its active objects.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            Prune();
            prefabs.Clear();
            building = true;
            try { builders[index](); }
            finally { building = false; }
            CurrentScene = index;
            Console.WriteLine("Scene " + index + " loaded");
            foreach (GameObject go in SceneObjects().ToList()) if (go.activeInHierarchy) Wake(go);
        }

        /// <summary>Takes go and its children out of the scene: never woken, never found, only copied.</summary>
        public static GameObject MakePrefab(GameObject go, string resourcePath = null)
        {
            go.isPrefab = true;
            foreach (Transform child in go.transform) MakePrefab(child.gameObject);
            if (resourcePath != null) prefabs[resourcePath] = go;
            return go;
        }
        internal static GameObject Prefab(string path) => prefabs.TryGetValue(path, out GameObject go) ? go : null;

        internal static int Register(GameObject go) { objects.Add(go); return order++; }
        internal static void Register(Component c) => components.Add(c);
        internal static int NextOrder() => order++;
        /// <summary>Every live object of the current scene, in creation order (prefabs left out).</summary>
        public static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !IsPrefab(g));
        internal static IEnumerable<T> Live<T>() where T : Component
            => components.OfType<T>().Where(c => c.Alive && !IsPrefab(c.gameObject)).ToList();
        static bool IsPrefab(GameObject go) => go.isPrefab || (go.transform.parent != null && IsPrefab(go.transform.parent.gameObject));
        internal static bool CanWake(GameObject go) => !building && !IsPrefab(go) && go.activeInHierarchy;

        internal static void Wake(GameObject go)
        {
            if (!CanWake(go)) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Activate(mb);
            foreach (Transform child in go.transform) if (child.gameObject.activeInHierarchy) Wake(child.gameObject);
        }

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.Alive || !CanWake(mb.gameObject)) return;
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.live && mb.Alive && mb.gameObject.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
        }

        internal static void Deactivate(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Send(mb, "OnDisable");
        }

        /// <summary>Called when go's activeInHierarchy flips: wakes or disables the behaviours below it.</summary>
        internal static void ActiveChanged(GameObject go)
        {
            if (go.activeInHierarchy) { Wake(go); return; }
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
            {
                if (mb.gameObject.activeInHierarchy) continue;
                Deactivate(mb);
                StopCoroutines(c => c.owner == mb);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
            return methods[(type, name)] = found;
        }

        /// <summary>Calls a message if the script has it; an exception is logged, as Unity does, and play goes on.</summary>
        internal static object Send(MonoBehaviour mb, string message)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null || m.GetParameters().Length != 0) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        public static void LogException(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.Alive || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in coroutines) if (which(c)) c.done = true;
        }

        static void Step(Coroutine co)
        {
            try
            {
                if (!co.routine.MoveNext()) { co.done = true; return; }
            }
            catch (Exception e) { co.done = true; LogException(e); return; }
            co.waiting = co.routine.Current;
            co.frame = FrameCount;
            if (co.waiting is WaitForSeconds w) co.resumeAt = time + w.seconds;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.done || !co.owner.Alive) continue;
                bool atEnd = co.waiting is WaitForEndOfFrame;
                if (atEnd != endOfFrame) continue;
                if (!atEnd && (co.frame >= FrameCount || (co.waiting is WaitForSeconds && time + 1e-6 < co.resumeAt))) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.done || !c.owner.Alive);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float delay, float rate)
            => invokes.Add((owner, method, time + delay, rate));
        internal static void CancelInvoke(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);

        internal static void Destroy(Object obj, float t)
        {
            if (ReferenceEquals(obj, null) || pendingDestroys.Any(p => ReferenceEquals(p.obj, obj))) return;
            pendingDestroys.Add((obj, time + t));
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                bool was = go.activeInHierarchy;
                go.SetActiveQuiet(false);
                if (was) ActiveChangedOff(go);
                go.transform.parent?.children.Remove(go.transform);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb) { Deactivate(mb); StopCoroutines(co => co.owner == mb); CancelInvoke(mb); }
                c.owner?.components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void ActiveChangedOff(GameObject go)
        {
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true)) { Deactivate(mb); StopCoroutines(c => c.owner == mb); }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) CancelInvoke(mb);
            }
            foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
        }

        /// <summary>Application.LoadLevel: the switch happens at the end of the current frame.</summary>
        internal static AsyncOperation RequestLoad(int index)
        {
            levelToLoad = index;
            return loading = new AsyncOperation();
        }

        static List<MonoBehaviour> Running() => Live<MonoBehaviour>().Where(m => m.enabled && m.gameObject.activeInHierarchy).ToList();

        /// <summary>One frame of the player loop, then time moves on by one fixed step.</summary>
        public static void Frame()
        {
            FrameCount++;
            foreach (MonoBehaviour mb in Running())
                if (mb.awoken && !mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            // Only OnMouseEnter is sent here, once when the collider under the pointer changes;
            // Unity also sends OnMouseOver, OnMouseExit and the click messages such as
            // OnMouseDown, which this loop never sends.
            Collider2D hit = Physics2D.Raycast(Camera.main != null ? (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) : Vector2.zero, Vector2.zero).collider;
            if (hit != null && hit != underPointer)
                foreach (MonoBehaviour mb in hit.gameObject.GetComponents<MonoBehaviour>()) Send(mb, "OnMouseEnter");
            underPointer = hit;
            foreach (MonoBehaviour mb in Running()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            Resume(false);
            for (int i = 0; i < invokes.Count; i++)
            {
                var inv = invokes[i];
                if (!inv.owner.Alive) continue;
                if (time + 1e-6 < inv.next) continue;
                invokes[i] = (inv.owner, inv.method, inv.next + inv.rate, inv.rate);
                Send(inv.owner, inv.method);
            }
            foreach (MonoBehaviour mb in Running()) if (mb.started && mb.isActiveAndEnabled) Send(mb, "LateUpdate");
            UI.VerticalLayoutGroup.PlaceAll();
            Resume(true);
            foreach (var p in pendingDestroys.Where(p => p.due <= time + 1e-6).ToList())
            {
                pendingDestroys.Remove(p);
                DestroyNow(p.obj);
            }
            Prune();
            if (levelToLoad.HasValue)
            {
                int level = levelToLoad.Value;
                levelToLoad = null;
                pendingDestroys.Clear();
                LoadScene(level);
                loading.isDone = true;
            }
            Input.EndFrame();
            // deltaTime is always the fixed step scaled by timeScale, for example 0.02 at
            // timeScale 1 and 0 while paused at timeScale 0, never a measured frame time as in
            // Unity.
            Time.deltaTime = FrameStep * Time.timeScale;
            time += Time.deltaTime;
        }

        static void Prune()
        {
            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
        }

        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Running()) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime = Engine.FrameStep;
        public static float time => (float)Engine.time;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Return, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch { public TouchPhase phase; public Vector2 position; }

    public static class Input
    {
        static readonly HashSet<int> held = new HashSet<int>(), down = new HashSet<int>();
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// There are never touches here, unlike Unity on a touch device, so any code path that
        /// reads touches only runs for the mouse.
        /// </summary>
        public static int touchCount => 0;
        public static Touch GetTouch(int index) => throw new ArgumentException("Index out of bounds.");
        public static bool GetMouseButtonDown(int button) => down.Contains(button);
        public static bool GetMouseButton(int button) => held.Contains(button);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        /// <summary>Stand-in only: the button goes down this frame and stays held until released.</summary>
        public static void PressMouse(int button) { down.Add(button); held.Add(button); }
        /// <summary>Stand-in only.</summary>
        public static void ReleaseMouse(int button) => held.Remove(button);
        /// <summary>Stand-in only: the key is down for this frame.</summary>
        public static void PressKey(KeyCode key) => keysDown.Add(key);
        internal static void EndFrame() { down.Clear(); keysDown.Clear(); }
        internal static void Reset() { EndFrame(); held.Clear(); mousePosition = Vector3.zero; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed here, whereas Unity reports the real window or display; with
        /// orthographicSize 5, one pixel is 10/1080 world units.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Application
    {
        /// <summary>
        /// Unity ends the player here; this stub only sends OnApplicationQuit to running behaviours
        /// and sets QuitRequested, which the example's input loop checks before reading the next
        /// line.
        /// </summary>
        public static void Quit() => Engine.Quit();
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static AsyncOperation LoadLevelAsync(int index) => Engine.RequestLoad(index);
    }

    /// <summary>Writes each message as a line; a message repeated line after line is counted, as Unity's console collapses it.</summary>
    public static class Debug
    {
        static string last;
        static int repeats;

        static void Write(string line)
        {
            if (line == last) { repeats++; return; }
            if (repeats > 0) Console.WriteLine("(the line above " + repeats + " more times)");
            last = line;
            repeats = 0;
            Console.WriteLine(line);
        }
        public static void Log(object message) => Write(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        /// <summary>
        /// The seeded sequence is System.Random's, so the same seed gives other numbers than it
        /// would in Unity.
        /// </summary>
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The maximum is excluded; equal bounds give the minimum.</summary>
        public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
        /// <summary>Both bounds are included.</summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static float RandomRange(float min, float max) => Range(min, max);
    }

    /// <summary>Saved strings, ints and floats in a JSON file, written on every change.</summary>
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
        }
        static Store store;
        static string loadedFrom;

        /// <summary>
        /// Unity keeps prefs in platform storage such as the registry; here they live in a JSON
        /// file at PLAYERPREFS_PATH, or playerprefs.json in the working directory when that
        /// variable is unset or empty.
        /// </summary>
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != "" ? p : "playerprefs.json";

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
                }
                return store;
            }
        }

        /// <summary>Stand-in only: read the file again on next use.</summary>
        internal static void Reload() => store = null;

        static void Save() => File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
        static void Remove(string key) { Data.strings.Remove(key); Data.ints.Remove(key); Data.floats.Remove(key); }

        public static bool HasKey(string key) => Data.strings.ContainsKey(key) || Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key);
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static void SetString(string key, string value) { Remove(key); Data.strings[key] = value; Save(); }
        public static void SetInt(string key, int value) { Remove(key); Data.ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.floats[key] = value; Save(); }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; Save(); }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>
        /// A TextAsset is the file Resources/path.txt beside the game's assembly; a GameObject is a
        /// prefab that the scene builder registered under path.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            // Only prefabs registered through MakePrefab with a path are found, and LoadScene
            // clears them, so a path registered by an earlier scene gives null.
            if (typeof(T) == typeof(GameObject)) return Engine.Prefab(path) as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Any other asset type, such as a Sprite or AudioClip, gives null here, whereas Unity
            // loads it from the Resources folder.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } as T;
        }
    }
}
