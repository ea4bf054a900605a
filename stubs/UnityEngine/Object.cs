// Stand-in for the Unity engine, which does not run off Unity: its object model (objects,
// components, transforms), written from what the game's code calls. Engine.cs beside it plays the
// Unity player's frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get => objectName; set => objectName = value; }

        internal virtual bool IsAlive => true;

        static bool Alive(Object o) => !ReferenceEquals(o, null) && o.IsAlive;

        /// <summary>
        /// A destroyed object tests false and equals null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        /// <summary>
        /// Unity's Equals compares as == does, so a destroyed object equals null there; this stub
        /// compares references only, so a destroyed object's Equals(null) is false.
        /// </summary>
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Engine.Instantiate(original, null);

        /// <summary>
        /// Unity places the copy at the given rotation; this stub passes only the position on and
        /// drops the rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Engine.Instantiate(original, position);

        public static T FindObjectOfType<T>() where T : Object => Engine.Find<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Find<T>().ToArray();

        /// <summary>
        /// Keeps the object's whole hierarchy through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.transform.root.gameObject.kept = true;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, prefab, kept, destroyed;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Attach(transform = new Transform());
            Engine.objects.Add(this);
            foreach (var type in components)
                AddComponent(type);
        }

        internal override bool IsAlive => !destroyed;
        internal bool IsPrefab => transform.root.gameObject.prefab;

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating wakes what has not been awake yet; deactivating stops the coroutines below.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value)
                return;
            active = value;
            if (value)
                Engine.Awaken(this);
            else
                Engine.StopInactiveCoroutines();
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// Adds what RequireComponent asks for first; RectTransform takes the Transform's place.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var needed in require.types.Where(t => GetComponent(t) == null))
                    AddComponent(needed);
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform { gameObject = this };
                rect.TakePlaceOf(transform);
                components[0] = transform = rect;
                return rect;
            }
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            Engine.Awaken(this);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// This object first, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            // Unity's GetComponentInChildren returns a component only from an active GameObject,
            // so an inactive object gives null there. This stub checks the object's own components
            // whatever its active state and filters only the children.
            var found = GetComponent(typeof(T));
            foreach (var child in transform.children.Where(c => c.gameObject.activeInHierarchy))
                found ??= child.gameObject.GetComponentInChildren<T>() as Component;
            return (T)(object)found;
        }

        /// <summary>
        /// Active objects of the scene only.
        /// </summary>
        public static GameObject Find(string name) =>
            Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool IsAlive => !gameObject.destroyed;
        internal virtual bool IsEnabled => true;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        /// <summary>
        /// What the renderer stand-in shows of this component.
        /// </summary>
        internal virtual string Shows() => "";
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal override bool IsEnabled => enabled;
    }

    public class MonoBehaviour : Behaviour
    {
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    /// <summary>
    /// Position is the parent's position plus localPosition; rotation and scale do not move it.
    /// </summary>
    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform parent => parentTransform;
        public Transform root => parent == null ? this : parent.root;

        /// <summary>
        /// Keeps the world position, as Unity's SetParent does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            position = world;
        }

        public void Translate(Vector3 translation) => localPosition += translation;

        internal void TakePlaceOf(Transform old)
        {
            localPosition = old.localPosition;
            localScale = old.localScale;
            parentTransform = old.parentTransform;
            if (parentTransform != null)
                parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            children.ForEach(c => c.parentTransform = this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;

        public RequireComponent(Type type) { types = new[] { type }; }
        /// <summary>
        /// Unity's RequireComponent also takes three types; this stub has only the one-type and
        /// two-type forms.
        /// </summary>
        public RequireComponent(Type type, Type type2) { types = new[] { type, type2 }; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute
    {
    }
}
