// Stand-in for the Unity engine's player loop: the host's side, which is not Unity's API. It keeps the scene's
// objects, loads a scene built in code, and runs frames: Start, FixedUpdate, physics, Update, invokes,
// coroutines, LateUpdate and destroys, calling the scripts' messages by name as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class UnityHost
    {
        /// <summary>
        /// Every Frame advances time by this fixed step, unlike Unity, whose frame length follows
        /// real time.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal class Invocation { public MonoBehaviour owner; public string method; public float time, repeat; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Behaviour> behaviours = new List<Behaviour>();
        internal static List<Invocation> invokes = new List<Invocation>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        static List<(Object obj, float time)> destroys = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;

        public static int ExceptionCount { get; private set; }
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static Dictionary<string, float> axes = new Dictionary<string, float>();

        // The machine's display, which the game reads as Screen.currentResolution.
        public static void SetDisplay(int width, int height)
        {
            Screen.currentResolution = new Resolution { width = width, height = height };
            Screen.SetResolution(width, height, false);
        }

        // Clears the scene and begins a new one: objects made now stay asleep until Load.
        public static void NewScene()
        {
            objects.Clear(); behaviours.Clear(); invokes.Clear(); coroutines.Clear(); destroys.Clear();
            Physics.Clear();
            Time.Reset();
            ExceptionCount = 0;
            loading = true;
        }

        // Keeps a prefab out of the scene: it gets no messages and is not found; its copies are live.
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            return go;
        }

        // Ends the build: Awake and OnEnable for every active object of the scene.
        public static void Load()
        {
            loading = false;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && go.activeSelf && !go.isAsset) SetActiveInHierarchy(go, true);
        }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0; i--) Frame();
        }

        public static bool RunUntil(Func<bool> done, float maxSeconds)
        {
            for (int i = Mathf.RoundToInt(maxSeconds / FrameTime); i > 0; i--)
            {
                if (done()) return true;
                Frame();
            }
            return done();
        }

        public static void Frame()
        {
            Time.Advance(FrameTime);
            foreach (Behaviour b in behaviours.ToArray())
                if (!b.started && Live(b)) { b.started = true; Send(b, "Start"); }
            if (Time.deltaTime > 0)
            {
                // FixedUpdate runs exactly once per frame here, using the frame's deltaTime,
                // unlike Unity, which calls it zero or more times per frame on its own fixed
                // timestep.
                Each(b => Send(b, "FixedUpdate"));
                Physics.Step(Time.deltaTime);
            }
            Each(b => Send(b, "Update"));
            RunInvokes();
            RunCoroutines();
            Each(b => Send(b, "LateUpdate"));
            RunDestroys();
        }

        static bool Live(Behaviour b) { return b.awoken && b.enabledSelf && !b.destroyed && b.gameObject.activeInHierarchy; }

        static void Each(Action<Behaviour> action)
        {
            foreach (Behaviour b in behaviours.ToArray())
                if (b.started && Live(b)) action(b);
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static void Added(Component c)
        {
            if (c is Behaviour b)
            {
                behaviours.Add(b);
                if (!loading && c.gameObject.InScene) Wake(b);
            }
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabledSelf && !b.destroyed && b.gameObject.activeInHierarchy) Send(b, "OnEnable");
        }

        internal static void SetActiveInHierarchy(GameObject go, bool active)
        {
            if (loading || go.IsAsset) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || c.destroyed) continue;
                if (active) Wake(b);
                else
                {
                    if (b.awoken && b.enabledSelf) Send(b, "OnDisable");
                    coroutines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) SetActiveInHierarchy(child.gameObject, active);
        }

        // Calls a message by name, private or public, with the arguments it takes; an exception is logged.
        public static void Send(Component target, string message, params object[] args)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (candidate.Name == message && (m == null || candidate.GetParameters().Length == args.Length)) m = candidate;
                methods[(type, message)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            ExceptionCount++;
            Debug.LogException(e);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time, repeat = repeat });
        }

        static void RunInvokes()
        {
            while (true)
            {
                Invocation next = null;
                foreach (Invocation i in invokes) if (i.time <= Time.time && (next == null || i.time < next.time)) next = i;
                if (next == null) return;
                if (next.owner.destroyed) { invokes.Remove(next); continue; }
                if (next.repeat > 0) next.time += next.repeat; else invokes.Remove(next);
                Send(next.owner, next.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            var c = new Coroutine { owner = owner, name = name, frame = Time.frameCount };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.waitUntil = 0; c.waitFor = null;
            while (true)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { LogException(e); more = false; c.stack.Clear(); }
                if (!more)
                {
                    if (c.stack.Count > 0) c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        // The coroutines that wait on this one go on at once, as in Unity.
                        c.done = true;
                        coroutines.Remove(c);
                        foreach (Coroutine waiting in coroutines.FindAll(w => w.waitFor == c)) Step(waiting);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is WaitForSeconds w) c.waitUntil = Time.time + w.seconds;
                else if (y is Coroutine other && !other.done) c.waitFor = other;
                c.frame = Time.frameCount;
                return;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done || !coroutines.Contains(c)) continue;
                if (c.owner.destroyed) { coroutines.Remove(c); continue; }
                if (c.frame == Time.frameCount || Time.time < c.waitUntil || (c.waitFor != null && !c.waitFor.done)) continue;
                Step(c);
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) destroys.Add((obj, Time.time + t));
        }

        static void RunDestroys()
        {
            foreach (var d in destroys.ToArray())
            {
                if (d.time > Time.time) continue;
                destroys.Remove(d);
                if (d.obj.destroyed) continue;
                // Destroyed objects and components get OnDisable but never OnDestroy here, unlike
                // Unity, which also sends OnDestroy to scripts that had been active.
                if (d.obj is GameObject go)
                {
                    if (go.activeInHierarchy) SetActiveInHierarchy(go, false);
                    go.transform.parent = null;
                    MarkDestroyed(go);
                }
                else if (d.obj is Component c)
                {
                    if (c is Behaviour b && b.awoken && b.enabledSelf && c.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                    behaviours.Remove(c as Behaviour);
                }
                else d.obj.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components) { c.destroyed = true; if (c is Behaviour b) behaviours.Remove(b); }
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal float waitUntil;
        internal Coroutine waitFor;
        internal int frame;
        internal bool done;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
