// Stand-in for the Unity engine: the player loop (Engine), Time, messages sent by name, coroutines,
// deferred Destroy and Debug logging.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; } = 1f / 60f;
        /// <summary>Scaled game time since the start, at the beginning of this frame.</summary>
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Debug
    {
        public static void Log (object message) { Console.Error.WriteLine(message); }
        public static void LogWarning (object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError (object message) { Console.Error.WriteLine("Error: " + message); }

        public static void LogException (Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            string trace = e.StackTrace ?? "";
            int cut = trace.IndexOf('\n');
            // Only the first line of the stack trace is printed here, while Unity logs the full
            // stack trace with the exception.
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " " + (cut > 0 ? trace.Substring(0, cut) : trace).Trim());
        }
    }

    /// <summary>Messages (Awake, Update, OnTriggerEnter...) found by name through the class chain, most-derived first.</summary>
    static class Messages
    {
        internal sealed class Msg
        {
            public MethodInfo method;
            public Type parameter;
        }

        static readonly Dictionary<(Type, string), Msg> cache = new Dictionary<(Type, string), Msg>();

        internal static Msg Find (Type type, string name)
        {
            Msg msg;
            if (cache.TryGetValue((type, name), out msg)) return msg;
            for (Type t = type; msg == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length > 1) continue;
                    msg = new Msg { method = m, parameter = ps.Length == 1 ? ps[0].ParameterType : null };
                    break;
                }
            }
            cache[(type, name)] = msg;
            return msg;
        }

        /// <summary>Calls the message if the behaviour has it; an exception is logged and ends only this call.</summary>
        internal static void Send (MonoBehaviour mb, string name, object arg = null)
        {
            Msg msg = Find(mb.GetType(), name);
            if (msg == null) return;
            try
            {
                object[] args = null;
                Type pt = msg.parameter;
                if (pt != null)
                {
                    object a = arg == null ? (pt.IsValueType ? Activator.CreateInstance(pt) : null)
                        : pt.IsInstanceOfType(arg) ? arg : Convert.ChangeType(arg, pt);
                    args = new[] { a };
                }
                object r = msg.method.Invoke(mb, args);
                if (r is IEnumerator routine) mb.StartCoroutine(routine);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    /// <summary>The frame loop and the engine's state. Reset, LoadFirst, Frame and Run are for the host and tests.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        internal static List<GameObject> building;
        internal static double time;

        public static int FrameCount { get; private set; }
        public static bool QuitRequested { get; internal set; }
        /// <summary>The frame at whose end the last scene was loaded.</summary>
        public static int SceneLoadFrame { get; internal set; }

        /// <summary>Forgets everything: objects (marked destroyed, no OnDestroy), prefabs, scenes, input, time, coroutines.</summary>
        public static void Reset ()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            behaviours.Clear();
            colliders.Clear();
            bodies.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            building = null;
            time = 0;
            FrameCount = 0;
            QuitRequested = false;
            Time.timeScale = 1f;
            Time.deltaTime = 1f / 60f;
            SceneManager.Clear();
            Input.Clear();
            PlayerPrefs.Unload();
            PhysicsWorld.Clear();
            Animator.Clear();
            Selectable.current = null;
        }

        public static void LoadFirst (string sceneName) { SceneManager.LoadScene(sceneName); SceneManager.Perform(); }

        public static void LoadFirst (int index) { SceneManager.LoadScene(index); SceneManager.Perform(); }

        public static void Run (float seconds)
        {
            int n = (int)Math.Round(seconds * 60f);
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>One frame at 60 fps.</summary>
        public static void Frame ()
        {
            FrameCount++;
            // Every frame lasts exactly one sixtieth of a second times the time scale. Unity
            // instead measures the real duration of each frame.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            Input.NextFrame();
            // As in Unity: Start, then the physics step with its trigger messages, then Update, where
            // the event system handles clicks and Submit.
            StartPending();
            // Physics steps once per frame with the frame's delta, and no FixedUpdate message is
            // ever sent. Unity runs FixedUpdate and the physics step at a fixed timestep, zero or
            // more times per frame.
            if (Time.timeScale > 0f) PhysicsWorld.Step(Time.deltaTime);
            StartPending();
            Selectable.HandleInput();
            SendAll("Update");
            ResumeCoroutines(false);
            SendAll("LateUpdate");
            ResumeCoroutines(true);
            Animator.FireEvents();
            ProcessDestroys();
            SceneManager.Perform();
        }

        static void StartPending ()
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (!mb.started && Live(mb))
                {
                    mb.started = true;
                    Messages.Send(mb, "Start");
                }
            }
        }

        static bool Live (MonoBehaviour mb) { return !mb.destroyed && !mb.go.asset && mb.enabled && mb.go.activeInHierarchy; }

        static void SendAll (string message)
        {
            int n = behaviours.Count;
            for (int i = 0; i < n; i++)
            {
                MonoBehaviour mb = behaviours[i];
                if (mb.started && Live(mb)) Messages.Send(mb, message);
            }
        }

        internal static void Register (GameObject g)
        {
            objects.Add(g);
            if (building != null) building.Add(g);
        }

        internal static void Added (Component c)
        {
            if (c.go.asset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (c is Collider col) colliders.Add(col);
            else if (c is Rigidbody rb) bodies.Add(rb);
        }

        internal static List<GameObject> Subtree (GameObject root)
        {
            List<GameObject> list = new List<GameObject> { root };
            for (int i = 0; i < list.Count; i++)
            {
                foreach (Transform child in list[i].transform.children) list.Add(child.go);
            }
            return list;
        }

        internal static List<T> Find<T> (bool all, bool first) where T : Object
        {
            List<T> found = new List<T>();
            for (int i = 0; i < objects.Count; i++)
            {
                GameObject g = objects[i];
                if (g.destroyed || !all && (g.asset || !g.activeInHierarchy)) continue;
                if (g is T tg) { found.Add(tg); if (first) break; continue; }
                foreach (Component c in g.components)
                {
                    if (c is T t && !c.destroyed) { found.Add(t); if (first) return found; }
                }
            }
            return found;
        }

        /// <summary>Awake (once) then OnEnable on the behaviours of an active object and its active children.</summary>
        internal static void Wake (GameObject go)
        {
            if (building != null || go.asset || go.destroyed) return;
            WakeOne(go);
            Transform[] children = go.transform.children.ToArray();
            foreach (Transform child in children)
            {
                if (child.go.activeSelf) Wake(child.go);
            }
        }

        static void WakeOne (GameObject go)
        {
            for (int i = 0; i < go.components.Count; i++)
            {
                if (!(go.components[i] is MonoBehaviour mb) || mb.destroyed) continue;
                if (!go.activeInHierarchy) return;
                if (!mb.awoken)
                {
                    mb.awoken = true;
                    Messages.Send(mb, "Awake");
                }
                if (mb.enabled && !mb.enableSent && go.activeInHierarchy)
                {
                    mb.enableSent = true;
                    Messages.Send(mb, "OnEnable");
                }
            }
        }

        /// <summary>After a scene's builder returns: Awake and OnEnable on its objects in creation order.</summary>
        internal static void FinishBuild (List<GameObject> built)
        {
            foreach (GameObject g in built)
            {
                if (!g.destroyed && !g.asset) WakeOne(g);
            }
        }

        internal static void Disable (MonoBehaviour mb)
        {
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Messages.Send(mb, "OnDisable");
        }

        internal static void Deactivate (GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) Disable(mb);
                }
            }
            foreach (Coroutine co in coroutines)
            {
                if (!co.done && !co.owner.go.activeInHierarchy) co.done = true;
            }
        }

        internal static void Destroy (Object obj)
        {
            if (obj == null) return;
            if (obj is Transform) { Debug.LogError("Destroying the transform component is not allowed"); return; }
            GameObject go = obj as GameObject;
            if (go != null ? go.pendingDestroy : destroyQueue.Contains(obj)) return;
            if (go != null) go.pendingDestroy = true;
            destroyQueue.Add(obj);
        }

        /// <summary>Runs the deferred destroys: OnDisable, OnDestroy on the whole subtree, then the objects become null.</summary>
        internal static void ProcessDestroys ()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go) DestroyNow(go);
                    else DestroyComponent((Component)o);
                }
            }
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
        }

        static void DestroyNow (GameObject go)
        {
            List<GameObject> sub = Subtree(go);
            foreach (GameObject g in sub)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb) Disable(mb);
                }
            }
            foreach (GameObject g in sub)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Messages.Send(mb, "OnDestroy");
                }
            }
            foreach (GameObject g in sub)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            Transform p = go.transform.parent;
            if (p != null) p.children.Remove(go.transform);
            StopCoroutines(null);
        }

        static void DestroyComponent (Component c)
        {
            if (c is MonoBehaviour mb)
            {
                Disable(mb);
                if (mb.awoken) Messages.Send(mb, "OnDestroy");
            }
            c.destroyed = true;
            c.go.components.Remove(c);
            StopCoroutines(null);
        }

        /// <summary>Creates and runs a coroutine up to its first yield.</summary>
        internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.go.activeInHierarchy || owner.destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step (Coroutine co)
        {
            co.stepFrame = FrameCount;
            bool more;
            try
            {
                more = co.routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more || co.done) { co.done = true; return; }
            object y = co.routine.Current;
            co.waitOn = y;
            co.kind = 0;
            // Real time is counted here as frames divided by 60, not by the wall clock as in
            // Unity. A WaitForSecondsRealtime of 0.5 s therefore ends after about 30 frames,
            // whatever the time scale is.
            if (y is WaitForSeconds w) { co.kind = 1; co.resumeAt = time + w.seconds - 1e-5; }
            else if (y is WaitForSecondsRealtime r) { co.kind = 5; co.resumeAt = FrameCount / 60.0 + r.seconds - 1e-5; }
            else if (y is WaitForEndOfFrame) co.kind = 2;
            else if (y is AsyncOperation) co.kind = 3;
            else if (y is Coroutine) co.kind = 4;
            else if (y is IEnumerator nested) { co.kind = 4; co.waitOn = StartCoroutine(co.owner, nested); }
        }

        static void ResumeCoroutines (bool endOfFrame)
        {
            int n = coroutines.Count;
            for (int i = 0; i < n; i++)
            {
                Coroutine co = coroutines[i];
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.go.activeInHierarchy) { co.done = true; continue; }
                bool ready;
                if (endOfFrame) ready = co.kind == 2;
                else if (co.kind == 0) ready = co.stepFrame < FrameCount;
                else if (co.kind == 1) ready = co.stepFrame < FrameCount && time >= co.resumeAt;
                else if (co.kind == 3) ready = ((AsyncOperation)co.waitOn).isDone;
                else if (co.kind == 5) ready = co.stepFrame < FrameCount && FrameCount / 60.0 >= co.resumeAt;
                else if (co.kind == 4) ready = co.waitOn == null || ((Coroutine)co.waitOn).done;
                else ready = false;
                if (ready) Step(co);
            }
        }

        internal static void StopCoroutine (MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in coroutines)
            {
                if (co.owner == (object)owner && co.routine == routine) co.done = true;
            }
        }

        /// <summary>Stops the coroutines of owner, or with null those whose owner is destroyed.</summary>
        internal static void StopCoroutines (MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines)
            {
                if ((object)owner == null ? co.owner.destroyed : co.owner == (object)owner) co.done = true;
            }
        }
    }
}
