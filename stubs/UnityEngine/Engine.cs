// Stand-in for the Unity player loop. The host calls Engine.Step once a frame: triggers, Start,
// Update, Invoke, coroutines, animation events, tweens, then Destroy and scene loads at the
// frame's end. An exception in game code is logged and the loop goes on, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<Call> invokes = new List<Call>();
        static List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Per-frame work that other stand-ins (tweens, clocks) hook into.
        public static event Action<float> FrameTick;

        internal class Call
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        public static void Step(float dt)
        {
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;
            Input.BeginFrame();
            // What was created or activated during the last frame starts first, before physics.
            foreach (MonoBehaviour b in AllComponents(false).OfType<MonoBehaviour>().ToList())
                if (!b.started && !b.destroyed && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Run(b, "Start", null);
                }
            // Physics2D.Simulate runs once per frame whatever dt is, and this loop calls no
            // FixedUpdate. Unity simulates at the fixed timestep, so a Unity frame may hold
            // several physics steps or none.
            Physics2D.Simulate();
            // Only Update runs in this pass; nothing in this loop calls LateUpdate, which Unity
            // sends after every Update of the frame.
            foreach (MonoBehaviour b in AllComponents(false).OfType<MonoBehaviour>().ToList())
                if (b.started && !b.destroyed && b.isActiveAndEnabled)
                    Run(b, "Update", null);
            foreach (Call c in invokes.ToList())
            {
                if (c.at > Time.time)
                    continue;
                invokes.Remove(c);
                if (!c.owner.destroyed)
                    Run(c.owner, c.method, null);
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.resumeAt <= Time.time && (c.waitFor == null || c.waitFor.done))
                    Advance(c);
            coroutines.RemoveAll(c => c.done);
            try
            {
                FrameTick?.Invoke(Time.deltaTime);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            foreach (var d in toDestroy.ToList())
                if (d.at <= Time.time)
                {
                    toDestroy.Remove(d);
                    DestroyNow(d.obj);
                }
            SceneManager.LoadPending();
        }

        // A template outside the scene: no Awake, no Update, not found until it is instantiated.
        public static GameObject MarkPrefab(GameObject g)
        {
            g.prefab = true;
            roots.Remove(g);
            return g;
        }

        // Clears the whole world: the host or a test calls it before building a fresh game.
        public static void Reset()
        {
            Physics2D.Clear();
            foreach (GameObject g in roots.ToList())
                DestroyNow(g);
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            FrameTick = null;
            DG.Tweening.DOTween.Clear();
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            SceneManager.Clear();
        }

        internal static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                foreach (GameObject d in Tree(c.gameObject))
                    yield return d;
        }

        internal static IEnumerable<Component> AllComponents(bool includeInactive)
        {
            foreach (GameObject r in roots.ToList())
                foreach (GameObject g in Tree(r))
                    if (!g.destroyed && (includeInactive || g.activeInHierarchy))
                        foreach (Component c in g.components.ToList())
                            if (!c.destroyed)
                                yield return c;
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            methods[(type, name)] = m;
            return m;
        }

        internal static void Run(Component c, string method, object arg)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null)
                return;
            try
            {
                object r = m.Invoke(c, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (r is IEnumerator e && c is MonoBehaviour mb)
                    StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        /// <summary>
        /// When no component has the method, this sends nothing and reports nothing, whereas
        /// Unity's SendMessage with its default options logs an error that the message has no
        /// receiver.
        /// </summary>
        internal static void Send(GameObject g, string method, object arg)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
                if (!b.destroyed)
                    Run(b, method, arg);
        }

        /// <summary>
        /// Only Awake is sent here; Unity also calls OnEnable right after Awake on each active,
        /// enabled script, which this method does not do.
        /// </summary>
        internal static void Awaken(GameObject g)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (GameObject d in Tree(g).ToList())
            {
                if (!d.activeInHierarchy)
                    continue;
                foreach (MonoBehaviour b in d.components.OfType<MonoBehaviour>().ToList())
                    if (!b.awoken && !b.destroyed)
                    {
                        b.awoken = true;
                        Run(b, "Awake", null);
                    }
                Animator.Activated(d);
            }
        }

        internal static void Deactivated(GameObject g)
        {
            foreach (GameObject d in Tree(g))
                foreach (Coroutine c in coroutines.Where(c => c.owner.gameObject == d))
                    c.done = true;
        }

        internal static void EnabledChanged(Behaviour b)
        {
            // Disabling a script stops its coroutines here. In Unity they keep running while the
            // component is disabled and stop only when its GameObject is deactivated or the
            // component is destroyed.
            if (!b.enabled && b is MonoBehaviour mb)
                mb.StopAllCoroutines();
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            if (routine == null)
            {
                c.done = true;
                return c;
            }
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
            {
                c.done = true;
                return;
            }
            c.waitFor = null;
            while (c.stack.Count > 0)
            {
                IEnumerator e = c.stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    continue;
                }
                object y = e.Current;
                if (y is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                if (y is WaitForSeconds w)
                    c.resumeAt = Time.time + w.seconds;
                else if (y is Coroutine other)
                    c.waitFor = other;
                else
                    c.resumeAt = Time.time + 1e-6f;
                return;
            }
            c.done = true;
        }

        internal static void Destroy(Object o, float t)
        {
            if (!ReferenceEquals(o, null))
                toDestroy.Add((o, Time.time + t));
        }

        /// <summary>
        /// Nothing in this method calls OnDisable or OnDestroy, which Unity sends to each
        /// MonoBehaviour it destroys.
        /// </summary>
        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed)
                return;
            Physics2D.Destroying(o is GameObject t ? Tree(t).SelectMany(d => d.components).ToList() : new List<Component> { o as Component });
            if (o is GameObject g)
            {
                foreach (GameObject d in Tree(g).ToList())
                {
                    foreach (Component c in d.components)
                        c.destroyed = true;
                    d.destroyed = true;
                }
                if (g.transform.parent != null)
                    g.transform.parent.children.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Component c)
            {
                // A Transform passed here is removed like any other component, whereas Unity
                // refuses to destroy a Transform and logs an error instead.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                o.destroyed = true;
        }

        // Instantiate: clones a whole hierarchy, copies the components' fields and points
        // references inside the original at the clone's own parts.
        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            GameObject src = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(src, map);
            Func<object, object> remap = null;
            remap = v => Remap(v, map, remap);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform))
                    from.CopyTo((Component)pair.Value, remap);
                else if (pair.Key is Transform ft)
                    ft.CopyTo((Transform)pair.Value, remap);
            if (parent != null)
                copy.transform.SetParent(parent, false);
            if (position.HasValue)
                copy.transform.position = position.Value;
            if (rotation.HasValue)
                copy.transform.rotation = rotation.Value;
            Awaken(copy);
            return original is Component ? (Object)map[original] : copy;
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name + (map.Count == 0 ? "(Clone)" : ""));
            g.activeSelfValue = src.activeSelfValue;
            g.tag = src.tag;
            g.layer = src.layer;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.gameObject = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform.SetParent(g.transform, false);
            }
            return g;
        }

        static object Remap(object v, Dictionary<object, object> map, Func<object, object> remap)
        {
            if (v == null)
                return null;
            if (map.TryGetValue(v, out object m))
                return m;
            if (v is Array a && !(v is string))
            {
                Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                    n.SetValue(remap(a.GetValue(i)), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in l)
                    n.Add(remap(x));
                return n;
            }
            if (v is Events.UnityEvent e)
                return e.Clone(remap);
            return v;
        }
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
        public static float timeScale = 1f;
        public static int frameCount;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Space, Escape, Return }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> before = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        // The host presses and releases keys.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed)
                held.Add(key);
            else
                held.Remove(key);
        }
        internal static void BeginFrame()
        {
            down = new HashSet<KeyCode>(held.Where(k => !before.Contains(k)));
            before = new HashSet<KeyCode>(held);
        }
        internal static void Clear()
        {
            held.Clear();
            before.Clear();
            down.Clear();
        }
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.WriteLine("Exception: " + e);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    // Editor drawing: nothing here.
    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawWireCube(Vector3 center, Vector3 size) { }
    }

    public static class Application
    {
        /// <summary>
        /// A folder under the system temp path, held in a plain field the host can reassign;
        /// Unity's is read-only and points at a per-application folder of the platform.
        /// </summary>
        public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "knight-save");
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 unless the host assigns other values; Unity reports the real window
        /// size and makes these read-only.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    // Kept in memory, as Unity does, and written to one file under persistentDataPath ("key\tvalue"
    // a line) on Save, at exit, or when the save folder changes.
    public static class PlayerPrefs
    {
        static string folder;
        static Dictionary<string, string> values;
        static bool dirty;

        static PlayerPrefs() => AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();

        static string File => System.IO.Path.Combine(folder, "PlayerPrefs.txt");

        static Dictionary<string, string> Load()
        {
            if (values != null && folder == Application.persistentDataPath)
                return values;
            Save();
            folder = Application.persistentDataPath;
            values = new Dictionary<string, string>();
            if (System.IO.File.Exists(File))
                foreach (string line in System.IO.File.ReadAllLines(File))
                {
                    int i = line.IndexOf('\t');
                    if (i > 0)
                        values[line.Substring(0, i)] = line.Substring(i + 1);
                }
            return values;
        }

        static void Set(string key, string value)
        {
            Load()[key] = value;
            dirty = true;
        }

        static string Get(string key) => Load().TryGetValue(key, out string v) ? v : null;

        public static void SetFloat(string key, float value) => Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float def = 0) => Get(key) is string s ? float.Parse(s, System.Globalization.CultureInfo.InvariantCulture) : def;
        public static void Save()
        {
            if (!dirty)
                return;
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllLines(File, values.Select(p => p.Key + "\t" + p.Value));
            dirty = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // The host registers a builder for each scene index.
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static int current = -1;
        static int? pending;

        public static void LoadScene(int index) => pending = index;
        /// <summary>
        /// The name is the build index as text, while Unity gives the scene's asset name.
        /// </summary>
        public static Scene GetActiveScene() => new Scene { buildIndex = current, name = current.ToString() };

        internal static void Clear()
        {
            pending = null;
            current = -1;
        }

        // Runs at the end of the frame: every root not kept by DontDestroyOnLoad goes, then the
        // scene's builder runs.
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            int index = pending.Value;
            pending = null;
            foreach (GameObject g in Engine.roots.ToList())
                if (!g.keep)
                    Engine.DestroyNow(g);
            current = index;
            builders[index]();
        }

        // The host loads the first scene at once.
        public static void LoadNow(int index)
        {
            pending = index;
            LoadPending();
        }
    }
}

// Only named by the game's usings.
namespace UnityEngine.AI { public class NavMeshAgent : Behaviour { } }
namespace UnityEngine.Playables { public class PlayableDirector : Behaviour { } }
