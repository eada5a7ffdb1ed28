// Stand-in for the Unity engine: Object, GameObject, components, Transform, MonoBehaviour and assets.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal readonly int instanceId = ++lastId;
        internal bool m_Destroyed;
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }

        static bool Dead(Object o) => o is null || o.m_Destroyed;
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (Dead(a) && Dead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => o is Object x ? this == x : o is null && m_Destroyed;
        public override int GetHashCode() => instanceId;
        public override string ToString() => name + " (" + GetType().FullName + ")";

        public static void Destroy(Object obj) => Engine.Destroy(obj);
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null) go.keep = true;
        }
        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Engine.Clone(original, position, rotation);
        public static T FindObjectOfType<T>() where T : Object
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }
        // Live objects (components on active objects) of a type, in creation order.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var r = new List<T>();
            if (typeof(GameObject).IsAssignableFrom(typeof(T)))
            { foreach (var g in Engine.objects) if (!g.m_Destroyed && g.activeInHierarchy) r.Add(g as T); }
            else
                foreach (var c in Engine.all) if (c is T t && !c.m_Destroyed && c.gameObject.activeInHierarchy) r.Add(t);
            return r.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true, asset, keep;
        internal readonly List<Component> comps = new List<Component>();
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.prefabDepth > 0;
            if (!asset) Engine.objects.Add(this);
            transform = new Transform();
            Engine.Attach(this, transform);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Engine.Attach(this, c);
            Engine.Refresh(this);
            return c;
        }
        public T GetComponent<T>()
        {
            foreach (var c in comps) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
        public T[] GetComponents<T>()
        {
            var r = new List<T>();
            foreach (var c in comps) if (c is T t) r.Add(t);
            return r.ToArray();
        }
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }

        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value);

        // Active, live objects only, as in Unity.
        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined simply gives null here, unlike Unity, which throws for a
            // tag missing from the tag list.
            foreach (var g in Engine.objects) if (!g.m_Destroyed && g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();
    }

    // Position adds up the parents' positions; rotation and scale stay local.
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        // Keeps the world position, as Unity does.
        public Transform parent
        {
            get => _parent;
            set
            {
                Vector3 p = position;
                SetParentRaw(value);
                position = p;
                Engine.Refresh(gameObject);
            }
        }
        internal void SetParentRaw(Transform p)
        {
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] internal bool m_Enabled = true;
        public bool enabled
        {
            get => m_Enabled;
            set { if (m_Enabled == value) return; m_Enabled = value; if (this is MonoBehaviour m) Engine.Life(m); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Live, m_Started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }

    public class AudioClip : Object { }

    // Plays nothing: there is no sound.
    public class AudioSource : Behaviour
    {
        public bool mute;
        public void Play() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float wakeAt;
        internal int frame;
        internal bool done;
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { }
}
