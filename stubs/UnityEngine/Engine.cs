// Stand-in for the Unity player's run time: the scenes, the fixed-step frame loop with the
// lifecycle calls (Awake, Start, Update, OnTriggerEnter2D), coroutines, 2D trigger contacts,
// prefabs and a renderer that prints the scene as text. Engine is not Unity's API: host/ and the
// tests drive the player through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();
        static bool loading;
        static string pendingScene;
        internal static int frameCount, levelLoadFrame;

        internal static double time => frameCount / 60.0;

        public static string SceneName { get; private set; }

        public static void RegisterScene(string name, Action setOut) => scenes[name] = setOut;

        /// <summary>
        /// Empties the world, as a new start of the player does, and loads the scene at once.
        /// </summary>
        public static void Start(string name)
        {
            objects.ForEach(g => g.destroyed = true);
            objects.Clear();
            coroutines.Clear();
            contacts.Clear();
            frameCount = 0;
            pendingScene = null;
            Load(Checked(name));
        }

        internal static void RequestLoad(string name) => pendingScene = Checked(name);

        static string Checked(string name) =>
            scenes.ContainsKey(name) ? name : throw new ArgumentException($"no scene is registered as '{name}'");

        /// <summary>
        /// Destroys all that DontDestroyOnLoad did not keep, sets out the scene, then wakes it.
        /// </summary>
        static void Load(string name)
        {
            objects.Where(g => !g.transform.root.gameObject.kept).ToList().ForEach(g => g.destroyed = true);
            objects.RemoveAll(g => g.destroyed);
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
            levelLoadFrame = frameCount;
            SceneName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            SceneObjects().Where(g => g.transform.parent == null).ToList().ForEach(Awaken);
        }

        /// <summary>
        /// Keeps an object and its children out of the scene, to be copied by Instantiate.
        /// </summary>
        public static void MakePrefab(GameObject gameObject) => gameObject.prefab = true;

        public static void Run(float seconds)
        {
            for (var i = Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frameCount++;
            foreach (var c in Components().ToList())
            {
                if (c.started || !Runs(c))
                    continue;
                c.started = true;
                if (Send(c, "Start") is IEnumerator routine)
                    StartCoroutine((MonoBehaviour)c, routine);
            }
            Contacts();
            foreach (var c in Components().ToList())
                if (c.started && Runs(c))
                    Send(c, "Update");
            foreach (var coroutine in coroutines.ToList())
                coroutine.Step();
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        static bool Runs(Component c) => c.IsEnabled && c.gameObject.activeInHierarchy && !c.gameObject.destroyed;

        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(g => !g.destroyed && !g.IsPrefab);

        static IEnumerable<Component> Components() => SceneObjects().SelectMany(g => g.components);

        internal static IEnumerable<T> Find<T>() where T : Object =>
            Components().Where(c => c.gameObject.activeInHierarchy).OfType<T>();

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.SelectMany(t => Tree(t.gameObject)));

        /// <summary>
        /// Calls the lifecycle method of that name on the most derived class that has it.
        /// </summary>
        static object Send(Component c, string name, params object[] args)
        {
            var key = (c.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                for (var t = c.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            return method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Awake, once, for each component below that is active in the scene, unless a scene is
        /// being set out.
        /// </summary>
        internal static void Awaken(GameObject root)
        {
            if (loading || root.IsPrefab || !root.activeInHierarchy)
                return;
            foreach (var c in Tree(root).SelectMany(g => g.components).ToList())
            {
                if (c.awoken || !c.gameObject.activeInHierarchy)
                    continue;
                c.awoken = true;
                Send(c, "Awake");
            }
        }

        /// <summary>
        /// Copies the whole hierarchy with its components and field values; fields that point
        /// inside it point at the copies.
        /// </summary>
        internal static T Instantiate<T>(T original, Vector3? position) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var copy = Clone(source, null, map);
            if (position.HasValue)
                copy.transform.position = position.Value;
            foreach (var pair in map.Where(p => p.Key is Component))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            Awaken(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { active = source.active };
            map[source] = copy;
            if (source.transform is RectTransform)
                copy.AddComponent(typeof(RectTransform));
            copy.transform.SetParent(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            map[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var component = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(component);
                map[c] = component;
            }
            foreach (var child in source.transform.children)
                Clone(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly Type[] engineBases = { typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour behaviour)
                ((Behaviour)to).enabled = behaviour.enabled;
            for (var t = from.GetType(); !engineBases.Contains(t); t = t.BaseType)
                foreach (var field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var value = field.GetValue(from);
                    field.SetValue(to, value is Object o && map.TryGetValue(o, out var copied) ? copied : value);
                }
        }

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop steps it after Update.
        /// </summary>
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine(owner, routine);
            coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (var c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy))
                c.done = true;
        }

        /// <summary>
        /// OnTriggerEnter2D, once to each side, when two active colliders start to overlap and one
        /// of them has a Rigidbody2D.
        /// </summary>
        static void Contacts()
        {
            var colliders = Components().OfType<Collider2D>().Where(Runs).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (var i = 0; i < colliders.Count; i++)
            {
                var a = colliders[i];
                if (a.GetComponent<Rigidbody2D>() == null)
                    continue;
                for (var j = 0; j < colliders.Count; j++)
                {
                    var b = colliders[j];
                    var d = a.transform.position - b.transform.position;
                    var reach = a.Extent + b.Extent;
                    if (i != j && d.x * d.x + d.y * d.y <= reach * reach)
                        now.Add(i < j ? (a, b) : (b, a));
                }
            }
            foreach (var (a, b) in now.Where(pair => !contacts.Contains(pair)))
            {
                a.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter2D", b));
                b.gameObject.components.ToList().ForEach(c => Send(c, "OnTriggerEnter2D", a));
            }
            contacts = now;
        }

        internal static string Format(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);

        /// <summary>
        /// The renderer stand-in: a line for each active object, its name, position and what it
        /// shows.
        /// </summary>
        public static string Render()
        {
            var screen = new StringBuilder();
            foreach (var root in SceneObjects().Where(g => g.transform.parent == null).ToList())
                Draw(root, screen);
            return screen.ToString();
        }

        static void Draw(GameObject g, StringBuilder screen)
        {
            if (!g.activeSelf)
                return;
            var p = g.transform.position;
            screen.Append(Format($"{g.name} ({p.x:0.00}, {p.y:0.00})"));
            g.components.ForEach(c => screen.Append(c.Shows()));
            screen.AppendLine();
            g.transform.children.ForEach(t => Draw(t.gameObject, screen));
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> wait;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            while (!done)
            {
                if (wait != null && !wait())
                    return;
                wait = null;
                var top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    done |= stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        stack.Push(nested);
                        break;
                    case WaitForSeconds w:
                        var until = Engine.time + w.seconds - 1e-6;
                        wait = () => Engine.time >= until;
                        break;
                    case WaitUntil w:
                        wait = w.predicate;
                        break;
                    case Coroutine other:
                        wait = () => other.done;
                        break;
                    default:
                        var frame = Engine.frameCount;
                        wait = () => Engine.frameCount > frame;
                        break;
                }
            }
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }
}
