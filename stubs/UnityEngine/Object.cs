// Stand-in for the Unity engine (UnityEngine): Object, GameObject and Component, with Unity's null rules
// and Instantiate copying a whole hierarchy. Plain; the host loop that drives them is in UnityHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string name_;
        public virtual string name { get { return name_; } set { name_ = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public override string ToString() { return name; }

        public static void Destroy(Object obj, float t = 0) { UnityHost.Destroy(obj, t); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            // Only Behaviours are searched, so asking for Transform, Collider or GameObject gives
            // an empty array here, unlike Unity, which finds any loaded object of that type.
            foreach (Behaviour b in UnityHost.behaviours)
                if (b is T t && !b.destroyed && b.gameObject.InScene) found.Add(t);
            return found.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = original is GameObject g ? g.transform : ((Component)(Object)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject root = original is GameObject g ? g : ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<(Component, Component)>();
            GameObject copy = CloneObject(root, null, map, pairs);
            foreach (var (src, dst) in pairs) CopyFields(src, dst, map);
            copy.activeSelf = root.activeSelf;
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeSelf) UnityHost.SetActiveInHierarchy(copy, true);
            return (T)map[original];
        }

        static GameObject CloneObject(GameObject src, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name, src.transform) { tag = src.tag, layer = src.layer };
            go.activeSelf = parent != null && src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null) { go.transform.parent = parent; go.transform.localPosition = src.transform.localPosition; go.transform.localRotation = src.transform.localRotation; }
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = go.AddComponent(c.GetType());
                map[c] = n;
                pairs.Add((c, n));
            }
            foreach (Transform child in src.transform.children) CloneObject(child.gameObject, go.transform, map, pairs);
            return go;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).enabledSelf = b.enabledSelf;
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!engine && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object m) ? m : o;
            if (value is EventDelegate d) return new EventDelegate((MonoBehaviour)Remap(d.target, map), d.methodName);
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // A plain class instance is passed through by reference, so the copy shares it with
            // the original, unlike Unity, whose Instantiate copies serialized plain-class fields
            // by value.
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true;
        internal bool isAsset;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, Transform template)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            if (template != null) { transform.localScale = template.localScale; }
            components.Add(transform);
            UnityHost.Register(this);
        }

        public bool activeSelf { get { return activeSelf_; } internal set { activeSelf_ = value; } }

        public bool activeInHierarchy
        {
            get { return activeSelf_ && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal bool IsAsset { get { Transform t = transform; while (t.parent != null) t = t.parent; return t.gameObject.isAsset; } }

        // Live in the loaded scene: not destroyed, active, and not a prefab.
        internal bool InScene { get { return !destroyed && activeInHierarchy && !IsAsset; } }

        public void SetActive(bool value)
        {
            if (value == activeSelf_) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (was != activeInHierarchy) UnityHost.SetActiveInHierarchy(this, value);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            UnityHost.Added(c);
            return c;
        }

        public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>() where T : class
        {
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.gameObject.GetComponentInChildren<T>();
                if (c != null) return c;
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in UnityHost.objects)
                if (go.tag == tag && go.InScene) return go;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;
        internal bool awoken, started;

        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (value == enabledSelf) return;
                enabledSelf = value;
                if (awoken && gameObject.activeInHierarchy) UnityHost.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) { UnityHost.AddInvoke(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { UnityHost.AddInvoke(this, methodName, time, repeatRate); }
        public void CancelInvoke() { UnityHost.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { UnityHost.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
        public bool IsInvoking(string methodName) { return UnityHost.invokes.Exists(i => i.owner == this && i.method == methodName); }

        public Coroutine StartCoroutine(IEnumerator routine) { return UnityHost.StartCoroutine(this, routine, null); }

        public Coroutine StartCoroutine(string methodName)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return UnityHost.StartCoroutine(this, (IEnumerator)m.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { UnityHost.coroutines.RemoveAll(c => c.owner == this && c.name == methodName); }
        public void StopCoroutine(IEnumerator routine) { UnityHost.coroutines.RemoveAll(c => c.owner == this && c.stack.Contains(routine)); }
    }
}
