// Stand-in for the Unity engine: Object, GameObject, Component and Behaviour.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string _name;
        static int lastId;
        [NonSerialized] readonly int id = ++lastId;

        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => o is Object x ? this == x : o is null && this == null;
        public override int GetHashCode() => id;

        public static void Destroy(Object obj) => Destroy(obj, 0);
        public static void Destroy(Object obj, float t)
        {
            if (obj is null || obj.destroyed) return;
            Engine.destroyQueue.Add((obj, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go != null) go.transform.root.gameObject.keep = true;
        }

        public static Object Instantiate(Object original) => Engine.Clone(original, null, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<object>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (var c in go.components) if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
            }
            var arr = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) arr.SetValue(found[i], i);
            return (Object[])arr;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keep;
        bool _active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = new Transform { go = this };
            this.components.Add(transform);
            Engine.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public bool activeSelf => _active;
        public bool activeInHierarchy => !destroyed && _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Engine.RefreshTree(this);
        }

        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            if (type == typeof(Transform)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Refresh(c);
            return c;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T GetComponent<T>() { foreach (var c in components) if (c is T t && !c.destroyed) return t; return default; }
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var res = new List<T>();
            Engine.Walk(this, go => { if (includeInactive || go.activeInHierarchy) res.AddRange(go.GetComponents<T>()); });
            return res.ToArray();
        }

        public void SendMessage(string method, object value = null)
        {
            bool any = false;
            if (activeInHierarchy)
                foreach (var c in components.OfType<MonoBehaviour>().ToArray())
                {
                    var m = Engine.FindMethod(c.GetType(), method, value);
                    if (m == null) continue;
                    any = true;
                    Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                }
            if (!any) Debug.LogError("SendMessage " + method + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split(new[] { '/' }, 2);
            foreach (var go in Engine.objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy || go.name != parts[0]) continue;
                if (parts.Length == 1) return go;
                var t = go.transform.Find(parts[1]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(go => !go.destroyed && go.activeInHierarchy && go.tag == tag).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get => go?.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public Renderer renderer => go.renderer;
        public ParticleSystem particleSystem => go.particleSystem;
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string method, object value = null) => go.SendMessage(method, value);
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (go != null) Engine.Refresh(this); }
        }
        public bool isActiveAndEnabled => m_Enabled && go != null && go.activeInHierarchy;
    }
}
