// Stand-in for the Unity engine's player loop and scene manager: it builds the scene whose builder
// the start registered under a name (Unity reads a scene file), calls the scripts' messages as
// Unity does, runs their coroutines and hands them triggers and collisions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, methodName, null);
        public void StartCoroutine(string methodName, object value) => Engine.StartCoroutine(this, methodName, value);
        public void StopCoroutine(string methodName) => Engine.StopCoroutine(this, methodName);
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator steps;
            public object wait;
            public float until;
            public int since;
            public bool done;
        }

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static string pending;
        static AsyncOperation pendingOperation;
        static bool building;
        static int frame;
        static double clock;

        public static string SceneName { get; private set; }

        public static void Register(string scene, Action build) => builders[scene] = build;

        /// <summary>Replaces the loaded scene by the named one, telling the old one's awoken scripts
        /// OnDestroy, then wakes and starts its active scripts, so that a player's first input finds
        /// them ready, as in Unity.</summary>
        public static void Load(string scene)
        {
            foreach (MonoBehaviour b in Scripts(roots.ToList().SelectMany(All)).Where(b => b.awoken))
                Send(b, "OnDestroy");
            roots.ForEach(g => g.root = false);
            roots.Clear();
            routines.Clear();
            pending = null;
            SceneName = scene;
            building = true;
            try { builders[scene](); }
            finally { building = false; }
            roots.ToList().ForEach(Wake);
            StartAll();
            if (pendingOperation != null) pendingOperation.isDone = true;
            pendingOperation = null;
        }

        internal static AsyncOperation LoadAtEndOfFrame(string scene)
        {
            pending = scene;
            return pendingOperation = new AsyncOperation();
        }

        /// <summary>Keeps an object made only for Instantiate out of the scene, as Unity's assets are.</summary>
        public static void Prefab(GameObject prefab) => RemoveRoot(prefab);

        internal static void AddRoot(GameObject g) { if (!roots.Contains(g)) roots.Add(g); g.root = true; }
        internal static void RemoveRoot(GameObject g) { roots.Remove(g); g.root = false; }

        /// <summary>g and what lies under it, leaving out inactive objects and all under them.</summary>
        internal static IEnumerable<GameObject> Tree(GameObject g) =>
            g.activeSelf ? new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => Tree(c.gameObject))) : Enumerable.Empty<GameObject>();

        static IEnumerable<GameObject> All(GameObject g) => new[] { g }.Concat(g.transform.children.ToList().SelectMany(c => All(c.gameObject)));

        /// <summary>The loaded scene's active objects, in the order the scene holds them.</summary>
        public static IEnumerable<GameObject> Objects => roots.ToList().SelectMany(Tree);

        static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in Scripts(Tree(g)).Where(b => !b.awoken))
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(source.name + (parent == null ? "(Clone)" : "")) { tag = source.tag, activeSelf = source.activeSelf };
            if (parent != null) copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component k = c.Clone();
                k.gameObject = copy;
                if (k is MonoBehaviour b) b.awoken = b.started = false;
                copy.components.Add(k);
            }
            foreach (Transform child in source.transform.children)
                Copy(child.gameObject, copy.transform);
            return copy;
        }

        static MethodInfo Method(Type type, string name, int arguments)
        {
            if (!methods.TryGetValue((type, name, arguments), out MethodInfo m))
                methods[(type, name, arguments)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == arguments);
            return m;
        }

        /// <summary>Calls the script's method of that name, if it has one. Like Unity, an exception is
        /// logged and the frame goes on.</summary>
        internal static object Send(MonoBehaviour script, string message, params object[] arguments)
        {
            try { return Method(script.GetType(), message, arguments.Length)?.Invoke(script, arguments); }
            catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); return null; }
        }

        /// <summary>Runs one frame of 1/60 s: Start where due, FixedUpdate, Update, coroutines, LateUpdate, then
        /// the end of the frame, where a scene named by LoadScene replaces this one.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            clock += Time.timeScale / 60.0;
            Time.time = (float)clock;
            StartAll();
            if (Time.timeScale != 0) Call("FixedUpdate");
            Call("Update");
            Resume(false);
            Call("LateUpdate");
            Resume(true);
            if (pending != null) Load(pending);
        }

        /// <summary>Starts each active script that has not started, and those that their Start shows.</summary>
        static void StartAll()
        {
            List<MonoBehaviour> waiting;
            while ((waiting = Scripts(Objects).Where(b => b.enabled && !b.started).ToList()).Count > 0)
                foreach (MonoBehaviour b in waiting.Where(b => b.gameObject.activeInHierarchy))
                {
                    b.started = true;
                    Send(b, "Start");
                }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Scripts(Objects))
                if (b.enabled && b.started && b.gameObject.activeInHierarchy) Send(b, message);
        }

        internal static void StartCoroutine(MonoBehaviour owner, string name, object value)
        {
            object[] arguments = value == null ? new object[0] : new[] { value };
            Routine r = new Routine { owner = owner, name = name, steps = (IEnumerator)Send(owner, name, arguments) };
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(MonoBehaviour owner, string name) =>
            routines.Where(r => r.owner == owner && r.name == name).ToList().ForEach(r => r.done = true);

        static void Step(Routine r)
        {
            try
            {
                r.done = !r.steps.MoveNext();
                r.wait = r.done ? null : r.steps.Current;
                r.since = frame;
                if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
            }
            catch (Exception e) { Console.WriteLine("Exception: " + e); r.done = true; }
        }

        /// <summary>Goes on with each coroutine whose wait is over. A coroutine ends with its object.</summary>
        static void Resume(bool endOfFrame)
        {
            foreach (Routine r in routines.ToList())
            {
                if (r.done || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
                bool ready = r.wait switch
                {
                    WaitForEndOfFrame _ => endOfFrame,
                    WaitForSeconds _ => !endOfFrame && Time.time >= r.until,
                    AsyncOperation op => !endOfFrame && op.isDone,
                    _ => !endOfFrame && frame > r.since
                };
                if (ready) Step(r);
            }
            routines.RemoveAll(r => r.done);
        }

        /// <summary>a's collider meets b's: each object's scripts get the message with the other's
        /// collider, or what arguments makes of it. Nothing happens unless both colliders are active
        /// and enabled.</summary>
        public static bool Contact(GameObject a, GameObject b, string message, Func<Collider, GameObject, object> arguments = null)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy) return false;
            arguments = arguments ?? ((other, self) => other);
            foreach (MonoBehaviour s in Scripts(new[] { a })) Send(s, message, arguments(cb, a));
            foreach (MonoBehaviour s in Scripts(new[] { b })) Send(s, message, arguments(ca, b));
            return true;
        }

        /// <summary>A collision of a with b, touching halfway between them.</summary>
        public static bool Hit(GameObject a, GameObject b)
        {
            ContactPoint[] at = { new ContactPoint { point = (a.transform.position + b.transform.position) / 2 } };
            return Contact(a, b, "OnCollisionEnter", (other, self) => new Collision { collider = other, contacts = at });
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.LoadAtEndOfFrame(sceneName);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.LoadAtEndOfFrame(sceneName);
    }
}
