// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, components,
// transforms, coroutines and the life cycle (Awake, OnEnable, Start, Update, OnGUI) in Unity's order.
// Engine is the host's side: it runs one frame at a time and clears everything between launches.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Destruction takes effect at once here and calls neither OnDisable nor OnDestroy; Unity
        /// waits until the end of the current frame and calls both.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) go.DestroyTree();
            else if (obj is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                T found = go.activeInHierarchy ? go.GetComponent<T>() : null;
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Builds a fresh copy of a prefab by calling its factory; it wakes at once.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject prefab = (GameObject)(Object)original;
            Engine.building++;
            // Each copy is a fresh object from the factory, so changes made to the prefab after it
            // was created are not carried over, unlike Unity, which copies the original's current
            // state.
            GameObject copy = prefab.factory();
            Engine.building--;
            copy.name = prefab.name + "(Clone)";
            if (copy.activeInHierarchy) copy.Wake();
            return (T)(Object)copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal Func<GameObject> factory;
        bool active = true;

        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            Engine.roots.Add(this);
            foreach (Type type in components)
            {
                if (type != typeof(RectTransform)) AddComponent(type);
            }
        }

        /// <summary>Host side: a prefab, kept outside the scene, that Instantiate builds with the factory.</summary>
        public static GameObject Prefab(string name, Func<GameObject> factory)
        {
            GameObject prefab = new GameObject(name);
            Engine.roots.Remove(prefab);
            prefab.factory = factory;
            return prefab;
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Wake();
            else if (was && !activeInHierarchy) Sleep();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found) return found;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) found.Add(t);
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = Attach((Component)Activator.CreateInstance(type));
            if (c is MonoBehaviour mb && activeInHierarchy && Engine.building == 0) mb.Wake();
            return c;
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.AllObjects())
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        internal void Wake()
        {
            if (Engine.building > 0) return;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && activeInHierarchy) mb.Wake();
            }
            foreach (Transform child in transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy) child.gameObject.Wake();
            }
        }

        void Sleep()
        {
            foreach (Component c in components)
            {
                // Deactivation calls no OnDisable here, unlike Unity; it only clears the flag, so
                // the next activation calls OnEnable again.
                if (c is MonoBehaviour mb) mb.live = false;
            }
            foreach (Transform child in transform.children) child.gameObject.Sleep();
        }

        internal void DestroyTree()
        {
            MarkDestroyed();
            transform.SetParent(null);
        }

        void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            foreach (Transform child in transform.children) child.gameObject.MarkDestroyed();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting this calls neither OnEnable nor OnDisable here, though Unity calls them when the
        /// value changes.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started, live;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine(this, routine);
            if (co.Step()) Engine.coroutines.Add(co);
            return co;
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Call("Awake"); }
            if (enabled && !live && gameObject.activeInHierarchy) { live = true; Call("OnEnable"); }
        }

        internal void Call(string method)
        {
            Type type = GetType();
            if (!methods.TryGetValue((type, method), out MethodInfo info))
            {
                for (Type t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, method)] = info;
            }
            if (info != null && !destroyed) info.Invoke(this, null);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }

        /// <summary>Finds a direct child by name, active or not.</summary>
        public Transform Find(string name)
        {
            // Only an exact name matches here, so a path containing '/' finds nothing, while
            // Unity's Find follows the path down the hierarchy.
            return children.Find(child => child.gameObject.name == name);
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parent != null) parent.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            // localPosition is left as it was, whereas Unity's SetParent keeps the world position
            // by default; an object made inactive by its new parent also gets no OnDisable here.
            parent = newParent;
            if (parent != null) parent.children.Add(this);
            else if (!gameObject.destroyed) Engine.roots.Add(gameObject);
            if (!was && gameObject.activeInHierarchy) gameObject.Wake();
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        Rect size;
        /// <summary>
        /// Only SetSizeWithCurrentAnchors changes this size; in this stub, offsetMin and offsetMax
        /// have no effect on it, unlike in Unity.
        /// </summary>
        public Rect rect { get { return size; } }
        public Vector2 offsetMin;
        public Vector2 offsetMax;

        public void SetSizeWithCurrentAnchors(Axis axis, float value)
        {
            if (axis == Axis.Horizontal) size.width = value;
            else size.height = value;
        }
    }

    public class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        float wakeAt;
        int steppedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Step()
        {
            steppedFrame = Engine.frameCount;
            if (!routine.MoveNext()) return false;
            // Any yield other than WaitForSeconds, including a yielded Coroutine, resumes on the
            // next frame here, while Unity waits for a yielded coroutine to finish.
            wakeAt = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        /// <summary>Runs the next step when its wait is over; false once it has ended or its object is gone.</summary>
        internal bool Tick()
        {
            if (owner == null || !owner.gameObject.activeInHierarchy) return false;
            if (steppedFrame == Engine.frameCount || Time.time + 0.0001f < wakeAt) return true;
            return Step();
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        /// <summary>
        /// This stays fixed and ignores timeScale here, while Unity's deltaTime is scaled by it.
        /// </summary>
        public static float deltaTime = 1f / 30f;
        public static float timeScale = 1f;
        public static float time;
        public static float realtimeSinceStartup;
    }

    /// <summary>The host's side of the engine: runs frames and clears the world between launches.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int building;
        internal static int frameCount;

        public static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots) Collect(root.transform, all);
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children) Collect(child, all);
        }

        /// <summary>Builds a scene with nothing waking until it is whole, then wakes it.</summary>
        public static void Build(Action builder)
        {
            building++;
            builder();
            building--;
            foreach (GameObject root in roots.ToArray())
            {
                if (root.activeInHierarchy) root.Wake();
            }
        }

        /// <summary>One frame: Start, Update, OnGUI, coroutines, then a scene load asked for during it; true if one took place.</summary>
        public static bool Frame()
        {
            frameCount++;
            foreach (string phase in new[] { "Start", "Update", "OnGUI" })
            {
                foreach (GameObject go in AllObjects())
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        if (!(c is MonoBehaviour mb) || !mb.awoken || !mb.enabled || !go.activeInHierarchy || mb.destroyed) continue;
                        if (phase == "Start" && !mb.started) { mb.started = true; mb.Call("Start"); }
                        else if (phase != "Start" && mb.started) mb.Call(phase);
                    }
                }
            }
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.Tick()) coroutines.Remove(co);
            }
            bool loaded = SceneManager.LoadPending();
            Time.time += Time.deltaTime * Time.timeScale;
            Time.realtimeSinceStartup += Time.deltaTime;
            Input.EndFrame();
            return loaded;
        }

        /// <summary>Destroys every object, kept ones too, as when the app is closed.</summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray()) root.DestroyTree();
            coroutines.Clear();
            SceneManager.pending = null;
            Application.quitRequested = false;
            Application.openedURL = null;
        }
    }
}
