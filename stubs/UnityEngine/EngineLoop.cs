// Stand-in for the Unity engine: the player loop. Host-facing API (scenes, frames, reset, log output) plus the
// engine's inner work: object registry, Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy by
// reflection, coroutines, Invoke, deferred Destroy, scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Simulated length of one frame in seconds.</summary>
        public static float FrameSeconds = 0.02f;
        /// <summary>Every Debug.Log/LogWarning/LogError line and logged exception.</summary>
        public static event Action<string> Output;
        /// <summary>Logged exceptions (text), for tests.</summary>
        public static List<string> Exceptions = new List<string>();

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly Dictionary<int, KeyValuePair<string, Action>> s_Scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static Scene s_ActiveScene = new Scene(-1, "");
        static int s_PendingIndex = -1, s_PendingFrame;
        static AsyncOperation s_PendingOp;
        static bool s_InEndOfFrame;
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static int s_DeferDepth;
        static readonly List<GameObject> s_Deferred = new List<GameObject>();
        static readonly HashSet<GameObject> s_DeferredSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        class InvokeEntry { public MonoBehaviour mb; public string name; public float due; public int frame; }

        // ---------------- host API ----------------
        public static void RegisterScene(int buildIndex, string name, Action build) => s_Scenes[buildIndex] = new KeyValuePair<string, Action>(name, build);

        /// <summary>Loads at once: destroys what is not kept, builds the scene, raises sceneLoaded.</summary>
        public static void LoadScene(int buildIndex) { s_PendingOp = null; s_PendingIndex = -1; DoLoad(buildIndex); }

        public static void Frame()
        {
            Time.Advance(FrameSeconds);
            ProcessSceneLoad();
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy && !go.m_PendingDestroy)
                    foreach (Component c in go.m_Components.ToArray()) if (c is MonoBehaviour mb) behaviours.Add(mb);
            foreach (MonoBehaviour mb in behaviours)
                if (Runs(mb) && !mb.m_Started)
                {
                    mb.m_Started = true;
                    if (Call(mb, "Start") is IEnumerator e && Runs(mb)) StartCoroutine(mb, e, null);
                }
            foreach (GameObject go in LiveObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.m_Components.ToArray())
                        if (!c.m_Destroyed && c.IsOn)
                            try { c.EngineUpdate(Time.deltaTime); } catch (Exception ex) { Debug.LogException(ex); }
            Physics.StepTriggers();
            // Each frame calls only Start, Update and LateUpdate on behaviours, so FixedUpdate and
            // OnGUI, which Unity also calls every frame or fixed step, never run here.
            foreach (MonoBehaviour mb in behaviours) if (Runs(mb) && mb.m_Started) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            foreach (MonoBehaviour mb in behaviours) if (Runs(mb) && mb.m_Started) Call(mb, "LateUpdate");
            s_InEndOfFrame = true;
            try { RunCoroutines(true); } finally { s_InEndOfFrame = false; }
            ProcessDestroys();
        }

        public static void Run(float seconds)
        {
            int n = (int)Math.Ceiling(seconds / FrameSeconds - 1e-4);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Destroys every object (kept ones too), clock to 0, input cleared, pending loads dropped.</summary>
        public static void Reset()
        {
            foreach (GameObject go in LiveObjects()) if (ReferenceEquals(go.transform.m_Parent, null)) DestroyNow(go);
            s_Objects.Clear(); s_Coroutines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_Deferred.Clear(); s_DeferredSet.Clear(); s_DeferDepth = 0;
            s_PendingOp = null; s_PendingIndex = -1;
            s_ActiveScene = new Scene(-1, "");
            SceneManager.ClearHandlers();
            Physics.ResetTriggers();
            Time.Reset();
            Input.ClearTouches(); Input.ClearKeys();
        }

        // ---------------- logging ----------------
        internal static void Emit(string line) => Output?.Invoke(line);
        internal static void AddException(string text) => Exceptions.Add(text);

        // ---------------- objects ----------------
        internal static void Register(GameObject go) => s_Objects.Add(go);
        internal static void Unregister(GameObject go) => s_Objects.RemoveAll(x => ReferenceEquals(x, go));
        internal static GameObject[] LiveObjects() => s_Objects.ToArray();

        static bool Runs(MonoBehaviour mb) => !mb.m_Destroyed && mb.m_Enabled && !mb.m_GameObject.m_PendingDestroy && mb.m_GameObject.activeInHierarchy;

        internal static void BeginDefer() => s_DeferDepth++;
        internal static void EndDefer()
        {
            if (--s_DeferDepth > 0) return;
            s_DeferDepth = 0;
            var list = s_Deferred.ToArray();
            s_Deferred.Clear(); s_DeferredSet.Clear();
            foreach (GameObject go in list) Refresh(go);
        }

        /// <summary>Brings the lifecycle of go's components (or just one) in line with its active/enabled state.</summary>
        internal static void Refresh(GameObject go, Component only = null)
        {
            if (go.m_IsAsset || go.m_Destroyed) return;
            if (s_DeferDepth > 0) { if (s_DeferredSet.Add(go)) s_Deferred.Add(go); return; }
            foreach (Component c in only != null ? new[] { only } : go.m_Components.ToArray())
            {
                if (c.m_Destroyed || go.m_Destroyed) continue;
                if (go.activeInHierarchy)
                {
                    if (!c.m_Awoken) { c.m_Awoken = true; Call(c, "Awake"); }
                    if (c.m_Destroyed || !go.activeInHierarchy) continue;
                    if (c.IsOn && !c.m_OnEnableCalled) { c.m_OnEnableCalled = true; Call(c, "OnEnable"); }
                    else if (!c.IsOn && c.m_OnEnableCalled) { c.m_OnEnableCalled = false; Call(c, "OnDisable"); }
                }
                else
                {
                    if (c.m_OnEnableCalled) { c.m_OnEnableCalled = false; Call(c, "OnDisable"); }
                    if (c is MonoBehaviour mb) StopCoroutines(mb, x => true);
                }
            }
        }

        /// <summary>Runs change (SetActive, reparenting) and refreshes every object in the subtree whose activeInHierarchy flipped.</summary>
        internal static void ChangeActivation(GameObject root, Action change)
        {
            var list = new List<GameObject>();
            Collect(root.transform, list);
            var before = new bool[list.Count];
            for (int i = 0; i < list.Count; i++) before[i] = list[i].activeInHierarchy;
            change();
            for (int i = 0; i < list.Count; i++) if (list[i].activeInHierarchy != before[i]) Refresh(list[i]);
        }
        internal static void Collect(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children.ToArray()) Collect(c, list);
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (!Object.Alive(obj)) return;
            if (t <= 0f && obj is GameObject go) go.m_PendingDestroy = true;
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }
        static void ProcessDestroys()
        {
            foreach (var kv in s_Destroys.ToArray())
                if (Time.time >= kv.Value) { s_Destroys.Remove(kv); DestroyNow(kv.Key); }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj)) return;
            if (obj is GameObject go)
            {
                var list = new List<GameObject>();
                Collect(go.transform, list);
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray())
                    {
                        if (c.m_OnEnableCalled) { c.m_OnEnableCalled = false; Call(c, "OnDisable"); }
                        if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
                    }
                foreach (GameObject g in list)
                    foreach (Component c in g.m_Components.ToArray()) if (c.m_Awoken) Call(c, "OnDestroy");
                Transform p = go.transform.m_Parent;
                if (!ReferenceEquals(p, null)) p.m_Children.RemoveAll(t => ReferenceEquals(t, go.transform));
                foreach (GameObject g in list)
                {
                    s_Objects.RemoveAll(x => ReferenceEquals(x, g));
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                    g.m_Destroyed = true;
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
                if (c.m_OnEnableCalled) { c.m_OnEnableCalled = false; Call(c, "OnDisable"); }
                if (c is MonoBehaviour mb) { StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
                if (c.m_Awoken) Call(c, "OnDestroy");
                c.m_GameObject?.m_Components.RemoveAll(x => ReferenceEquals(x, c));
                c.m_Destroyed = true;
            }
            else obj.m_Destroyed = true;
        }

        // ---------------- reflection calls ----------------
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + paramCount;
            lock (s_Methods)
            {
                if (s_Methods.TryGetValue(key, out MethodInfo found)) return found;
                MethodInfo m = null;
                for (Type t = type; t != null && m == null && t != typeof(Object); t = t.BaseType)
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == name && mi.GetParameters().Length == paramCount && !mi.IsGenericMethodDefinition) { m = mi; break; }
                s_Methods[key] = m;
                return m;
            }
        }
        internal static object Call(object target, string method)
        {
            MethodInfo m = FindMethod(target.GetType(), method, 0);
            return m == null ? null : SafeInvoke(m, target, null);
        }
        internal static object SafeInvoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }
        /// <summary>Sends a message (e.g. OnTriggerEnter) to every MonoBehaviour on go, like SendMessage.</summary>
        internal static void SendMessage(GameObject go, string name, object arg)
        {
            if (!Object.Alive(go)) return;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.m_Destroyed) continue;
                MethodInfo m = FindMethod(c.GetType(), name, 1);
                if (m != null) SafeInvoke(m, c, new[] { arg });
                else if ((m = FindMethod(c.GetType(), name, 0)) != null) SafeInvoke(m, c, null);
            }
        }

        // ---------------- coroutines ----------------
        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (!mb.m_GameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { m_Owner = mb, m_Routine = routine, m_MethodName = methodName };
            co.m_Stack.Push(routine);
            s_Coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
                if (ReferenceEquals(co.m_Owner, mb) && !co.m_Done && match(co)) Finish(co);
        }
        static void Finish(Coroutine co) { co.m_Done = true; co.m_Stack.Clear(); s_Coroutines.Remove(co); }

        static void Step(Coroutine co)
        {
            while (!co.m_Done)
            {
                if (co.m_Stack.Count == 0)
                {
                    Finish(co);
                    foreach (Coroutine waiter in s_Coroutines.ToArray())
                        if (!waiter.m_Done && ReferenceEquals(waiter.m_Wait, co)) Step(waiter);
                    return;
                }
                IEnumerator top = co.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(co); return; }
                if (co.m_Done) return;
                if (!moved) { co.m_Stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator inner) { co.m_Stack.Push(inner); continue; }
                co.m_Wait = y;
                co.m_WaitFrame = y is WaitForEndOfFrame && s_InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
                co.m_WaitUntil = y is WaitForSeconds ws ? Time.time + ws.m_Seconds : 0f;
                return;
            }
        }
        static bool Ready(Coroutine co, bool endOfFrame)
        {
            object w = co.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame && Time.frameCount >= co.m_WaitFrame;
            if (endOfFrame || Time.frameCount <= co.m_WaitFrame) return false;
            if (w is WaitForSeconds) return Time.time >= co.m_WaitUntil - 1e-5f;
            if (w is Coroutine child) return child.m_Done;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }
        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_Coroutines.ToArray())
            {
                if (co.m_Done) continue;
                if (!Object.Alive(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy) { Finish(co); continue; }
                if (Ready(co, endOfFrame)) Step(co);
            }
        }

        // ---------------- Invoke ----------------
        internal static void AddInvoke(MonoBehaviour mb, string name, float delay)
        {
            if (!Object.Alive(mb)) return;
            s_Invokes.Add(new InvokeEntry { mb = mb, name = name, due = Time.time + Math.Max(0f, delay), frame = Time.frameCount });
        }
        internal static void CancelInvoke(MonoBehaviour mb, string name) => s_Invokes.RemoveAll(e => ReferenceEquals(e.mb, mb) && (name == null || e.name == name));
        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(e)) continue;
                if (!Object.Alive(e.mb)) { s_Invokes.Remove(e); continue; }
                if (Time.frameCount <= e.frame || Time.time < e.due - 1e-5f) continue;
                s_Invokes.Remove(e);
                MethodInfo m = FindMethod(e.mb.GetType(), e.name, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
                else SafeInvoke(m, e.mb, null);
            }
        }

        // ---------------- scenes ----------------
        internal static AsyncOperation RequestLoad(int index)
        {
            if (!s_Scenes.ContainsKey(index))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            s_PendingOp = new AsyncOperation();
            s_PendingIndex = index;
            s_PendingFrame = Time.frameCount;
            return s_PendingOp;
        }
        static void ProcessSceneLoad()
        {
            AsyncOperation op = s_PendingOp;
            if (op == null || Time.frameCount <= s_PendingFrame) return;
            op.m_Progress = 0.9f;
            int index = s_PendingIndex;
            s_PendingOp = null; s_PendingIndex = -1;
            DoLoad(index);
            op.Complete();
        }
        static void DoLoad(int index)
        {
            if (!s_Scenes.TryGetValue(index, out var sc))
            {
                Debug.LogError("Scene with build index " + index + " couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (GameObject go in LiveObjects())
                if (Object.Alive(go) && ReferenceEquals(go.transform.m_Parent, null) && !go.m_DontDestroy) DestroyNow(go);
            s_ActiveScene = new Scene(index, sc.Key);
            BeginDefer();
            try { sc.Value?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
            finally { EndDefer(); }
            SceneManager.RaiseLoaded(s_ActiveScene);
        }
    }
}
