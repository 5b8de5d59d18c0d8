// Stand-in for the Unity engine (UnityEngine): objects, hierarchy, script lifecycle, resources and
// a frame driver; just enough for the scripts to run headless; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Base of everything in a scene. A destroyed object compares equal to null.</summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>
        /// Deep-clones the original's GameObject hierarchy and attaches the clone under parent.
        /// Returns the clone's counterpart of original (GameObject, Transform or component).
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)(Object)original;
            GameObject clone = Clone(source);
            Object result = original switch
            {
                GameObject => clone,
                Transform => clone.transform,
                _ => clone.components[source.components.IndexOf((Component)(Object)original)],
            };
            clone.isAsset = false;
            if (parent is null)
            {
                GameObject.roots.Add(clone);
                MonoBehaviour.SyncTree(clone.transform);
            }
            else
            {
                clone.transform.SetParent(parent);
            }
            return (T)result;
        }

        /// <summary>Builds a detached copy (outside the scene, so no script runs yet).</summary>
        static GameObject Clone(GameObject source)
        {
            var go = new GameObject(source.name, asset: true);
            go.active = source.active;
            go.transform.localPosition = source.transform.localPosition;
            go.rectTransform.sizeDelta = source.rectTransform.sizeDelta;
            foreach (Component component in source.components)
            {
                component.CopyValuesTo(go.AddComponent(component.GetType()));
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childClone = Clone(child.gameObject);
                childClone.transform.parentT = go.transform;
                go.transform.children.Add(childClone.transform);
            }
            return go;
        }

        /// <summary>Destroys a GameObject (with its subtree) or a component right away; a Transform is ignored.</summary>
        public static void DestroyImmediate(Object obj)
        {
            if (obj is null || obj.destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.dying = true;
                MonoBehaviour.SyncTree(go.transform);
                Transform parent = go.transform.parentT;
                if (parent is null)
                {
                    GameObject.roots.Remove(go);
                }
                else
                {
                    parent.children.Remove(go.transform);
                    go.transform.parentT = null;
                }
                MarkDestroyed(go.transform);
            }
            else if (obj is Component component && obj is not Transform)
            {
                if (component is MonoBehaviour mb && mb.enabledState)
                {
                    mb.enabledState = false;
                    mb.Call(LifecycleMethod.OnDisable);
                }
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
        }

        static void MarkDestroyed(Transform t)
        {
            GameObject go = t.gameObject;
            go.destroyed = true;
            t.destroyed = true;
            foreach (Component component in go.components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in t.children)
            {
                MarkDestroyed(child);
            }
        }

        static bool IsNull(Object o) => o is null || o.destroyed;

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x);
            bool yNull = IsNull(y);
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);

        /// <summary>Same rule as ==: a destroyed object equals null.</summary>
        public override bool Equals(object other) => other is Object o ? this == o : other is null && destroyed;

        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        /// <summary>Scene roots: parentless objects that are not Resources prefabs.</summary>
        internal static readonly List<GameObject> roots = new List<GameObject>();

        /// <summary>Scripts and UI components in the order they were added (not the transform).</summary>
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rectTransform;
        internal bool active = true;
        /// <summary>Outside the scene while parentless (Resources prefab or a clone being built).</summary>
        internal bool isAsset;
        internal bool dying;

        public GameObject(string name) : this(name, asset: false)
        {
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            rectTransform = new RectTransform { gameObject = this };
            if (!asset)
            {
                roots.Add(this);
            }
        }

        public Transform transform => rectTransform;
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public bool activeInHierarchy =>
            !destroyed && !dying && active &&
            (transform.parentT is null ? !isAsset : transform.parentT.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (destroyed || active == value)
            {
                return;
            }
            active = value;
            MonoBehaviour.SyncTree(transform);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return rectTransform;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                return null;
            }
            var component = (Component)Activator.CreateInstance(type, nonPublic: true);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour mb)
            {
                mb.SyncState();
            }
            return component;
        }

        /// <summary>
        /// Returns the component, ADDING it when missing (no scene files exist, so every component a
        /// script asks for is created blank). Transform/RectTransform return the transform.
        /// </summary>
        public T GetComponent<T>()
        {
            if (TryGetComponent(out T found))
            {
                return found;
            }
            return (T)(object)AddComponent(typeof(T));
        }

        /// <summary>Returns the component if present; never adds.</summary>
        public bool TryGetComponent<T>(out T component)
        {
            if (rectTransform is T t)
            {
                component = t;
                return true;
            }
            foreach (Component c in components)
            {
                if (c is T match)
                {
                    component = match;
                    return true;
                }
            }
            component = default;
            return false;
        }

        /// <summary>Returns the scene root object with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject root in roots)
            {
                if (root.name == name)
                {
                    return root;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        /// <summary>Same adding behaviour as <see cref="GameObject.GetComponent{T}"/>.</summary>
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);

        /// <summary>Copies the values Instantiate keeps (UI components only) into a clone.</summary>
        internal virtual void CopyValuesTo(Component clone)
        {
        }
    }

    /// <summary>Hierarchy node; enumerating it yields its children.</summary>
    public class Transform : Component, IEnumerable
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent => parentT;
        public int childCount => children.Count;
        public Vector3 localPosition { get; set; }

        /// <summary>Throws ArgumentOutOfRangeException past the end, like Unity.</summary>
        public Transform GetChild(int index) => children[index];

        /// <summary>Re-parents (null makes it a scene root) and runs OnEnable/OnDisable as needed.</summary>
        public void SetParent(Transform parent)
        {
            if (ReferenceEquals(parent, parentT))
            {
                return;
            }
            GameObject go = gameObject;
            if (parentT is null)
            {
                GameObject.roots.Remove(go);
            }
            else
            {
                parentT.children.Remove(this);
            }
            parentT = parent;
            if (parent is null)
            {
                go.isAsset = false;
                GameObject.roots.Add(go);
            }
            else
            {
                parent.children.Add(this);
            }
            MonoBehaviour.SyncTree(this);
        }

        /// <summary>
        /// Finds a descendant by '/'-separated path. No scene files exist, so a missing child along
        /// the path is CREATED (active, blank) and every object a script reaches exists.
        /// </summary>
        public Transform Find(string path) => Walk(path, create: true);

        /// <summary>Stand-in helper, not Unity API: like Find but returns null when missing.</summary>
        public Transform FindExisting(string path) => Walk(path, create: false);

        Transform Walk(string path, bool create)
        {
            Transform current = this;
            foreach (string part in path.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                Transform next = current.children.Find(c => c.gameObject.name == part);
                if (next is null)
                {
                    if (!create)
                    {
                        return null;
                    }
                    next = new GameObject(part, asset: true).transform;
                    next.SetParent(current);
                }
                current = next;
            }
            return current;
        }

        public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
    }

    /// <summary>The transform of every GameObject.</summary>
    public sealed class RectTransform : Transform
    {
        internal RectTransform()
        {
        }

        public Vector2 sizeDelta { get; set; }
        public Rect rect => new Rect { size = sizeDelta };
    }

    public class Behaviour : Component
    {
    }

    internal enum LifecycleMethod
    {
        Awake,
        OnEnable,
        OnDisable,
        Start,
        Update,
    }

    /// <summary>
    /// Script base. Awake, OnEnable, OnDisable, Start and Update are found by reflection (any
    /// visibility, parameterless, most derived declaration wins) and called like Unity does.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<Type, MethodInfo[]> methodCache = new Dictionary<Type, MethodInfo[]>();

        internal bool awoken;
        /// <summary>True between OnEnable and OnDisable.</summary>
        internal bool enabledState;
        internal bool started;

        internal void Call(LifecycleMethod which)
        {
            MethodInfo method = MethodsOf(GetType())[(int)which];
            // As in Unity, a script's exception is logged and the frame goes on.
            try
            {
                method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
        }

        static MethodInfo[] MethodsOf(Type type)
        {
            if (methodCache.TryGetValue(type, out MethodInfo[] methods))
            {
                return methods;
            }
            string[] names = Enum.GetNames(typeof(LifecycleMethod));
            methods = new MethodInfo[names.Length];
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic |
                                       BindingFlags.DeclaredOnly;
            for (int i = 0; i < names.Length; i++)
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    methods[i] = t.GetMethod(names[i], flags, null, Type.EmptyTypes, null);
                    if (methods[i] != null)
                    {
                        break;
                    }
                }
            }
            methodCache[type] = methods;
            return methods;
        }

        /// <summary>
        /// Brings this script in line with its object's activeInHierarchy: Awake (once) and OnEnable
        /// when active and not enabled, OnDisable when inactive and enabled. Idempotent, so re-entrant
        /// SetActive calls from scripts never run anything twice.
        /// </summary>
        internal void SyncState()
        {
            if (destroyed)
            {
                return;
            }
            if (gameObject.activeInHierarchy)
            {
                if (!awoken)
                {
                    awoken = true;
                    Call(LifecycleMethod.Awake);
                    if (destroyed || !gameObject.activeInHierarchy)
                    {
                        return;
                    }
                }
                if (!enabledState)
                {
                    enabledState = true;
                    Call(LifecycleMethod.OnEnable);
                }
            }
            else if (enabledState)
            {
                enabledState = false;
                Call(LifecycleMethod.OnDisable);
            }
        }

        /// <summary>Syncs every script of the subtree, pre-order, scripts in the order added.</summary>
        internal static void SyncTree(Transform t)
        {
            if (t.destroyed)
            {
                return;
            }
            foreach (Component component in t.gameObject.components.ToArray())
            {
                if (component is MonoBehaviour mb && ReferenceEquals(mb.gameObject, t.gameObject))
                {
                    mb.SyncState();
                }
            }
            foreach (Transform child in t.children.ToArray())
            {
                SyncTree(child);
            }
        }

        /// <summary>Running scripts of active scene objects, pre-order.</summary>
        internal static List<MonoBehaviour> CollectActive()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject root in GameObject.roots.ToArray())
            {
                Collect(root.transform, list);
            }
            return list;
        }

        static void Collect(Transform t, List<MonoBehaviour> list)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in t.gameObject.components)
            {
                if (component is MonoBehaviour mb)
                {
                    list.Add(mb);
                }
            }
            foreach (Transform child in t.children)
            {
                Collect(child, list);
            }
        }

        internal bool IsRunning => !destroyed && enabledState && gameObject.activeInHierarchy;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Returns a blank prefab: one cached GameObject per path, named after the last path segment,
        /// outside the scene (not a root, never updated). T may be GameObject, Transform or a component.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            if (!prefabs.TryGetValue(path, out GameObject go) || go == null)
            {
                go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), asset: true);
                prefabs[path] = go;
            }
            return go is T asGo ? asGo : go.GetComponent<T>();
        }
    }

    /// <summary>
    /// Stand-in frame driver for the host, not Unity API: each call is one frame (pending Starts,
    /// then Update on every running script of the scene).
    /// </summary>
    public static class EngineLoop
    {
        static readonly Stopwatch clock = new Stopwatch();

        /// <summary>Uses the real time since the previous frame (0 on the first call).</summary>
        public static void Frame() => Step(clock.IsRunning ? (float)clock.Elapsed.TotalSeconds : 0f);

        /// <summary>Uses the given seconds instead of the clock, for deterministic tests.</summary>
        public static void Frame(float deltaSeconds) => Step(deltaSeconds);

        static void Step(float seconds)
        {
            clock.Restart();
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour mb in MonoBehaviour.CollectActive())
            {
                if (!mb.started && mb.IsRunning)
                {
                    mb.started = true;
                    mb.Call(LifecycleMethod.Start);
                }
            }
            foreach (MonoBehaviour mb in MonoBehaviour.CollectActive())
            {
                if (mb.started && mb.IsRunning)
                {
                    mb.Call(LifecycleMethod.Update);
                }
            }
        }
    }
}
