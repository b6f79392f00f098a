// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only what the game's scripts and the example host use. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }
        internal bool destroyed;

        static bool Alive(Object o) => (object)o != null && !o.destroyed;

        /// <summary>As in Unity, a destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            if ((object)a == null || (object)b == null) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        public static void Destroy(Object obj) => Engine.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Engine.Destroy(obj, t);

        /// <summary>
        /// Passing a child here marks its whole root as kept, while Unity works only on root
        /// objects and gives a warning otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = target is GameObject go ? go.transform : ((Component)target).transform;
            while (t.parent != null) t = t.parent;
            t.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => Instantiate(original, position, rotation, null);

        /// <summary>
        /// Only GameObjects can be cloned here, and passing a component throws an
        /// InvalidCastException, while Unity clones the component's object and returns the copy's
        /// component.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
            => (T)(Object)Engine.Instantiate((GameObject)(Object)original, position, rotation, parent);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, kept, inScene = true;

        public string tag { get; set; } = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null ? inScene : transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object is a root of the scene being played.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, awoken = true };
            components.Add(transform);
            Engine.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Activator.CreateInstance(typeof(T));
            c.gameObject = this;
            components.Add(c);
            if (!Engine.loading && activeInHierarchy) Engine.Awaken(c);
            return c;
        }

        /// <summary>
        /// Activating only wakes objects that are not yet awoken, and no OnEnable or OnDisable is
        /// sent as in Unity.
        /// </summary>
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !Engine.loading) Engine.Awaken(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<T>() is T found) return found;
            return null;
        }

        /// <summary>Itself, then its active children, depth first.</summary>
        public T GetComponentInChildren<T>() where T : class
        {
            if (GetComponent<T>() is T found) return found;
            foreach (Transform child in transform.children)
                if (child.gameObject.active && child.gameObject.GetComponentInChildren<T>() is T inChild) return inChild;
            return null;
        }

        /// <summary>The first active object in the scene with the tag, or null.</summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in Engine.SceneObjects())
                if (go.tag == tag && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public bool CompareTag(string tag) => gameObject.tag == tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() where T : class => gameObject.GetComponentInParent<T>();

        /// <summary>The engine's own work when the component wakes (an AudioSource that plays on awake).</summary>
        internal virtual void OnEngineAwake() { }

        /// <summary>A copy for Instantiate; copies that hold state of their own override it.</summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
            return new Coroutine();
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
            => Engine.invokes.Add(new Engine.Invoke { owner = this, method = methodName, next = Time.now + time, rate = repeatRate });
    }

    /// <summary>World positions that children follow, and rotation about z.</summary>
    public sealed class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal float angle;

        public Transform parent => parentTransform;

        /// <summary>
        /// A parent's rotation doesn't turn its children's offsets, and there is no scale, unlike
        /// Unity's Transform.
        /// </summary>
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Quaternion rotation
        {
            get => Quaternion.AboutZ(angle);
            set => angle = value.AngleZ;
        }

        /// <summary>
        /// Only the z angle counts here, while Unity also rotates about x and y.
        /// </summary>
        public void Rotate(Vector3 eulers) => angle += eulers.z;
        public void Rotate(float x, float y, float z) => angle += z;

        /// <summary>Keeps the world position; a null parent makes the object a root of the scene.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform == null) Engine.roots.Remove(gameObject);
            else parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent == null) Engine.roots.Add(gameObject);
            else newParent.children.Add(this);
            position = world;
        }

        internal override Component Copy()
        {
            var copy = (Transform)base.Copy();
            copy.parentTransform = null;
            copy.children = new List<Transform>();
            return copy;
        }
    }
}
