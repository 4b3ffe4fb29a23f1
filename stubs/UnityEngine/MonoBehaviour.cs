// Stand-in for the Unity engine (UnityEngine): MonoBehaviour, coroutines, Invoke and the frame loop
// that runs them as the engine does (Awake, OnEnable/OnDisable, Start, Update, LateUpdate, end-of-frame Destroy).
// EngineHost is the one non-Unity type: the launcher and tests drive frames and reset the scene through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's script runtime. Scheduler.RunFrame advances Time and then runs fixed steps,
    /// pending Starts, Update, due invokes and resumed coroutines, a second Start pass, LateUpdate
    /// and end-of-frame coroutines, and finally Scene.EndOfFrame, which destroys what is due and
    /// loads a pending level. Scene keeps static lists of live objects and scripts and sends Awake,
    /// OnEnable, OnDisable and OnDestroy as activation and destruction change. Messages finds and
    /// calls those methods by name, caching each lookup by type, name and parameter count. A
    /// coroutine keeps a stack of enumerators, so a yielded IEnumerator runs inline until it ends
    /// and the outer one then carries on. EngineHost drives RunFrame through Frame, Step and Run,
    /// and Reset clears the scene, scheduler and clock between tests.
    /// </summary>
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wait { None, NextFrame, Seconds, EndOfFrame, FixedUpdate, Routine, Async }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal readonly string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Done;
        internal Wait m_Wait;
        internal int m_Frame;
        internal float m_Until;
        internal Coroutine m_WaitFor;
        internal IAsyncDone m_Async;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            m_Owner = owner;
            m_Routine = routine;
            m_MethodName = methodName;
            m_Stack.Push(routine);
        }
    }

    internal interface IAsyncDone { bool isDone { get; } }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_EnabledCalled;


        public static void print(object message) { Debug.Log(message); }

        // ---- coroutines ----
        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine, null); }


        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

        // Calls the method at once; if it hands back an IEnumerator, runs that as a coroutine.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            if (gameObject == null || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            MethodInfo m = Messages.Find(GetType(), methodName, value != null ? 1 : 0) ?? Messages.Find(GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object result;
            try { result = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, this); return null; }
            IEnumerator routine = result as IEnumerator;
            return routine == null ? null : Scheduler.Start(this, routine, methodName);
        }

        public void StopCoroutine(string methodName) { Scheduler.Stop(this, c => c.m_MethodName == methodName); }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, c => c.m_Routine == routine); }

        public void StopCoroutine(Coroutine routine) { if (routine != null) Scheduler.Stop(this, c => c == routine); }

        public void StopAllCoroutines() { Scheduler.Stop(this, c => true); }

        // ---- invokes ----
        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }
    }

    /// <summary>The host's entry to the engine stand-in: runs frames and clears the scene between tests.</summary>
    public static class EngineHost
    {
        static readonly System.Diagnostics.Stopwatch s_Clock = System.Diagnostics.Stopwatch.StartNew();
        static double s_LastFrame = -1;

        /// <summary>Exceptions thrown by scripts during messages, coroutines and invokes (logged, as the engine does).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Called with the level's name when the code loads a level (Application.LoadLevel), after the old
        /// scene's objects are gone: the launcher builds the new scene's objects here.</summary>
        public static Action<string> SceneLoader;

        /// <summary>Scripts that the code adds itself (AddComponent after finding none) and no prefab carries: under
        /// a placeholder no blank one (nor of a subclass) is made on ask. The host names them.</summary>
        public static readonly List<Type> AddedByCode = new List<Type>();

        /// <summary>
        /// The animation events of the clips that the project does not ship, by the Animator state that plays
        /// the clip: the function called and the seconds into the state. The host names them.
        /// </summary>
        public static readonly Dictionary<string, List<KeyValuePair<string, float>>> AnimationEvents = new Dictionary<string, List<KeyValuePair<string, float>>>();

        /// <summary>The Resources folders that hold textures: an untyped load there gives a blank Texture2D. The
        /// host names them.</summary>
        public static readonly List<string> TextureFolders = new List<string>();

        /// <summary>Set when the code calls Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>The game's Resources folder (text assets). Default: the RESOURCES_PATH environment variable, else
        /// the nearest src/Resources (or Resources) found walking up from the working and base directories.</summary>
        public static string ResourcesPath { get { return Assets.ResourcesRoot; } set { Assets.ResourcesRoot = value; } }

        internal static double RealTime { get { return s_Clock.Elapsed.TotalSeconds; } }

        /// <summary>Runs one frame; Time advances by the real time elapsed since the previous frame.</summary>
        public static void Frame()
        {
            Time.s_RealClock = true;
            double now = RealTime;
            // The first frame after startup or Reset has no previous frame to measure from, so it
            // counts as 0.02 s; every frame's delta is then capped at Time.maximumDeltaTime.
            float dt = s_LastFrame < 0 ? 0.02f : (float)(now - s_LastFrame);
            s_LastFrame = now;
            Scheduler.RunFrame(Mathf.Min(dt, Time.maximumDeltaTime));
        }

        /// <summary>Runs one frame with a fixed delta time (seconds of game time).</summary>
        public static void Step(float deltaTime) { Time.s_RealClock = false; Scheduler.RunFrame(deltaTime); }

        internal static void RunFrame(float deltaTime) { Scheduler.RunFrame(deltaTime); }

        /// <summary>Runs frames of the given delta until the given time has passed (unscaled, so a paused game still returns).</summary>
        public static void Run(float seconds, float deltaTime = 0.05f)
        {
            float end = Time.unscaledTime + seconds;
            while (Time.unscaledTime < end - 1e-6f) Step(Mathf.Min(deltaTime, end - Time.unscaledTime));
        }

        /// <summary>
        /// A tap on a 3D object, as a finger gives it: the object's collider (a placeholder's is made on ask) is
        /// pressed at its screen point on the next frame and released on the one after, and a raycast during
        /// those two frames hits it. False when the object has no collider.
        /// </summary>
        public static bool Tap(GameObject go)
        {
            Collider c = go == null ? null : go.collider;
            if (c == null) return false;
            Camera cam = Camera.main;
            Tap(cam != null ? cam.WorldToScreenPoint(go.transform.position) : new Vector3(Screen.width / 2f, Screen.height / 2f, 0f));
            Input.s_TapCollider = c;
            return true;
        }

        /// <summary>A tap at a screen point (pixels from the bottom left) where no collider is: pressed on the next
        /// frame and released on the one after; a raycast hits nothing.</summary>
        public static void Tap(Vector3 screenPoint)
        {
            Input.mousePosition = screenPoint;
            Input.s_TapCollider = null;
            Input.s_TapFrame = Time.frameCount + 1;
        }

        /// <summary>Sends OnApplicationQuit to every script, as the engine does when the player quits.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in Scene.Behaviours()) Messages.Call(mb, "OnApplicationQuit");
        }

        /// <summary>Removes every object, coroutine and invoke and sets Time back to zero.</summary>
        public static void Reset()
        {
            Scene.Clear();
            Scheduler.Clear();
            Time.Reset();
            Assets.Clear();
            Exceptions.Clear();
            Application.s_LoadedLevelName = "";
            QuitRequested = false;
            s_LastFrame = -1;
            Input.s_TapFrame = 0;
            Input.s_TapCollider = null;
        }
    }

    internal static class Scheduler
    {
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float at; public float repeat; public bool cancelled; }

        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();

        internal static void Clear() { s_Coroutines.Clear(); s_Invokes.Clear(); }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in s_Coroutines.ToList())
                if (c.m_Owner == (object)owner && !c.m_Done && which(c)) Finish(c);
        }

        internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

        static void Finish(Coroutine c)
        {
            if (c.m_Done) return;
            c.m_Done = true;
            s_Coroutines.Remove(c);
            foreach (Coroutine waiter in s_Coroutines.ToList())
                if (!waiter.m_Done && waiter.m_Wait == Coroutine.Wait.Routine && waiter.m_WaitFor == c) Advance(waiter);
        }

        // Runs the coroutine until its next yield and records what it waits for.
        static void Advance(Coroutine c)
        {
            c.m_Wait = Coroutine.Wait.None;
            while (!c.m_Done)
            {
                if (c.m_Owner.m_Destroyed) { Finish(c); return; }
                IEnumerator top = c.m_Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (!more)
                {
                    c.m_Stack.Pop();
                    if (c.m_Stack.Count == 0) { Finish(c); return; }
                    continue;
                }
                object y = top.Current;
                c.m_Frame = Time.frameCount;
                if (y is WaitForSeconds ws) { c.m_Wait = Coroutine.Wait.Seconds; c.m_Until = Time.time + ws.m_Seconds; return; }
                if (y is WaitForEndOfFrame) { c.m_Wait = Coroutine.Wait.EndOfFrame; return; }
                if (y is WaitForFixedUpdate) { c.m_Wait = Coroutine.Wait.FixedUpdate; return; }
                if (y is Coroutine co)
                {
                    if (co.m_Done) continue;
                    c.m_Wait = Coroutine.Wait.Routine; c.m_WaitFor = co; return;
                }
                if (y is IEnumerator nested) { c.m_Stack.Push(nested); continue; }
                if (y is IAsyncDone op && !op.isDone) { c.m_Wait = Coroutine.Wait.Async; c.m_Async = op; return; }
                c.m_Wait = Coroutine.Wait.NextFrame;
                return;
            }
        }

        static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (Coroutine c in s_Coroutines.ToList())
                if (!c.m_Done && ready(c)) Advance(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + Mathf.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            foreach (InvokeEntry e in s_Invokes)
                if (e.owner == (object)owner && (method == null || e.method == method)) e.cancelled = true;
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Any(e => !e.cancelled && e.owner == (object)owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.OrderBy(x => x.at).ToList())
            {
                if (e.cancelled || e.at > Time.time) continue;
                if (e.owner.m_Destroyed) { e.cancelled = true; continue; }
                if (e.repeat > 0f) e.at += e.repeat; else e.cancelled = true;
                if (Messages.Find(e.owner.GetType(), e.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Messages.Call(e.owner, e.method);
            }
            s_Invokes.RemoveAll(e => e.cancelled);
        }

        internal static void RunFrame(float dt)
        {
            Time.BeginFrame(dt);
            // fixed steps
            while (Time.fixedTimeInternal + Time.fixedDeltaTime <= Time.time + 1e-6f)
            {
                Time.fixedTimeInternal += Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Scene.Behaviours())
                    if (mb.m_Started && mb.isActiveAndEnabled) Messages.Call(mb, "FixedUpdate");
                Resume(c => c.m_Wait == Coroutine.Wait.FixedUpdate && c.m_Frame < Time.frameCount);
            }
            RunStarts();
            foreach (MonoBehaviour mb in Scene.Behaviours())
                if (mb.m_Started && mb.isActiveAndEnabled) Messages.Call(mb, "Update");
            foreach (Object o in Object.FindObjectsOfType(typeof(NavMeshAgent))) ((NavMeshAgent)o).Tick();
            RunInvokes();
            Resume(c => (c.m_Wait == Coroutine.Wait.NextFrame && c.m_Frame < Time.frameCount)
                || (c.m_Wait == Coroutine.Wait.Seconds && c.m_Until <= Time.time)
                || (c.m_Wait == Coroutine.Wait.Async && c.m_Async.isDone));
            RunStarts();
            foreach (MonoBehaviour mb in Scene.Behaviours())
                if (mb.m_Started && mb.isActiveAndEnabled) Messages.Call(mb, "LateUpdate");
            Resume(c => c.m_Wait == Coroutine.Wait.EndOfFrame);
            Scene.EndOfFrame();
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                List<MonoBehaviour> pending = Scene.Behaviours().Where(mb => !mb.m_Started && mb.m_Awoken && mb.isActiveAndEnabled).ToList();
                if (pending.Count == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.m_Started || !mb.isActiveAndEnabled) continue;
                    mb.m_Started = true;
                    object r = Messages.Call(mb, "Start");
                    if (r is IEnumerator e) Start(mb, e, null);
                }
            }
        }
    }

    // The scene: every live object, lifecycle messages on activation changes, and destruction.
    internal static class Scene
    {
        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> s_ToDestroy = new List<KeyValuePair<Object, float>>();
        internal static string s_PendingLevel;

        internal static void Register(GameObject go) { s_Objects.Add(go); }

        internal static List<GameObject> AllObjects() { return s_Objects.Where(g => !g.m_Destroyed).ToList(); }

        // Walks the live objects without copying the list (the callback must not create or destroy objects).
        internal static T FirstOrNull<T>(Func<GameObject, T> pick) where T : class
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject g = s_Objects[i];
                if (g.m_Destroyed) continue;
                T found = pick(g);
                if (found != null) return found;
            }
            return null;
        }

        internal static List<MonoBehaviour> Behaviours() { return s_Behaviours.Where(b => !b.m_Destroyed).ToList(); }

        internal static void RegisterBehaviour(MonoBehaviour mb) { s_Behaviours.Add(mb); }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || c.m_GameObject.m_IsAsset) return;
            RegisterBehaviour(mb);
            GameObject go = c.m_GameObject;
            if (go.activeInHierarchy) { Awake(mb); if (go.activeInHierarchy) EnableIfNeeded(mb); }
        }

        static void Awake(MonoBehaviour mb)
        {
            if (mb.m_Awoken) return;
            mb.m_Awoken = true;
            if (mb.m_GameObject.m_Placeholder) Cloner.FillPrefabWiring(mb);
            Messages.Call(mb, "Awake");
        }

        static void EnableIfNeeded(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || !mb.m_Awoken) return;
            bool should = mb.m_Enabled && mb.m_GameObject.activeInHierarchy;
            if (should && !mb.m_EnabledCalled) { mb.m_EnabledCalled = true; Messages.Call(mb, "OnEnable"); }
            else if (!should && mb.m_EnabledCalled) { mb.m_EnabledCalled = false; Messages.Call(mb, "OnDisable"); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && mb.m_GameObject != null) EnableIfNeeded(mb);
        }

        // Brings each object under go up to date with its activeInHierarchy: Awake/OnEnable or OnDisable.
        internal static void RefreshActive(GameObject go)
        {
            if (go.m_IsAsset) return;
            foreach (Transform t in go.m_Transform.SelfAndDescendants().ToList())
            {
                GameObject g = t.m_GameObject;
                if (g.m_Destroyed) continue;
                bool now = g.activeInHierarchy;
                if (now == g.m_LastActive) continue;
                g.m_LastActive = now;
                foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToList())
                {
                    if (mb.m_Destroyed) continue;
                    if (now)
                    {
                        if (!g.activeInHierarchy) break;
                        Awake(mb);
                        EnableIfNeeded(mb);
                    }
                    else
                    {
                        EnableIfNeeded(mb);
                        Scheduler.StopAll(mb);
                    }
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float at)
        {
            GameObject go = obj as GameObject;
            if (go != null && go.m_IsAsset) { Debug.LogError("Destroying assets is not permitted to avoid data loss."); return; }
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            s_ToDestroy.Add(new KeyValuePair<Object, float>(obj, at));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<Transform> all = go.m_Transform.SelfAndDescendants().ToList();
                foreach (Transform t in all)
                    foreach (MonoBehaviour mb in t.m_GameObject.m_Components.OfType<MonoBehaviour>().ToList())
                        if (mb.m_EnabledCalled) { mb.m_EnabledCalled = false; Messages.Call(mb, "OnDisable"); }
                foreach (Transform t in all)
                    foreach (Component c in t.m_GameObject.m_Components.ToList())
                        KillComponent(c);
                if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
                foreach (Transform t in all) t.m_GameObject.m_Destroyed = true;
                s_Objects.RemoveAll(g => g.m_Destroyed);
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) return;
                MonoBehaviour mb = comp as MonoBehaviour;
                if (mb != null && mb.m_EnabledCalled) { mb.m_EnabledCalled = false; Messages.Call(mb, "OnDisable"); }
                KillComponent(comp);
                comp.m_GameObject?.m_Components.Remove(comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.m_Awoken) Messages.Call(mb, "OnDestroy");
                Scheduler.StopAll(mb);
                Scheduler.CancelInvoke(mb, null);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
        }

        internal static void EndOfFrame()
        {
            List<KeyValuePair<Object, float>> due = s_ToDestroy.Where(p => p.Value <= Time.time).ToList();
            s_ToDestroy.RemoveAll(p => p.Value <= Time.time);
            foreach (var p in due) if (!p.Key.m_Destroyed) DestroyNow(p.Key);
            if (s_PendingLevel != null)
            {
                string level = s_PendingLevel;
                s_PendingLevel = null;
                LoadLevelNow(level);
            }
        }

        internal static void LoadLevelNow(string level)
        {
            foreach (GameObject go in AllObjects())
                if (go.m_Transform.m_Parent == null && !go.m_DontDestroyOnLoad) DestroyNow(go);
            Application.s_LoadedLevelName = level;
            Time.s_LevelLoadTime = Time.time;
            EngineHost.SceneLoader?.Invoke(level);
            foreach (MonoBehaviour mb in Behaviours()) Messages.Call(mb, "OnLevelWasLoaded", Application.loadedLevel);
        }

        internal static void Clear()
        {
            foreach (GameObject go in AllObjects())
                if (go.m_Transform.m_Parent == null)
                {
                    try { DestroyNow(go); } catch (Exception e) { Console.Error.WriteLine(e); }
                }
            s_Objects.Clear();
            s_Behaviours.Clear();
            s_ToDestroy.Clear();
            s_PendingLevel = null;
        }
    }

    // Calls script methods by name, as the engine's messages do.
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            MethodInfo found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition) { found = m; break; }
                if (found != null) break;
            }
            s_Cache[key] = found;
            return found;
        }

        // Calls the named method (no parameters) and logs any exception, as the engine does.
        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Find(mb.GetType(), name, 0);
            if (m == null) return null;
            return Invoke(mb, m, null);
        }

        internal static object Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name, 1);
            if (m != null) return Invoke(mb, m, new[] { arg });
            return Call(mb, name);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
        {
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
            catch (ArgumentException e) { Debug.LogException(e, mb); }
            return null;
        }

        // SendMessage: every script on the object with a method of that name; true if any received it.
        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (MonoBehaviour mb in go.m_Components.OfType<MonoBehaviour>().ToList())
            {
                if (mb.m_Destroyed) continue;
                MethodInfo m1 = Find(mb.GetType(), name, 1);
                if (m1 != null && (value == null ? !m1.GetParameters()[0].ParameterType.IsValueType : m1.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
                {
                    Invoke(mb, m1, new[] { value });
                    received = true;
                    continue;
                }
                MethodInfo m0 = Find(mb.GetType(), name, 0);
                if (m0 != null) { Invoke(mb, m0, null); received = true; }
            }
            return received;
        }
    }

    // Finds the game's types by name in the loaded assemblies.
    internal static class TypeFinder
    {
        static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();

        internal static Type Find(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // The key includes the current assembly count, so a lookup made after another assembly
            // loads searches again instead of reusing a cached miss.
            string key = baseType.FullName + ":" + name + ":" + assemblies.Length;
            Type found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try { types = a.GetTypes(); }
                catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (Type t in types)
                    if ((t.Name == name || t.FullName == name) && !t.IsAbstract && !t.IsGenericTypeDefinition && baseType.IsAssignableFrom(t)) { found = t; break; }
                if (found != null) break;
            }
            s_Cache[key] = found;
            return found;
        }
    }
}
