// Stand-in for the Unity engine (not Unity's code): objects, components, transforms and messages,
// written from what the game's scripts call. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine {

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    [AttributeUsage(AttributeTargets.All)]
    public class SerializeField : Attribute { }
    public class ExecuteInEditMode : Attribute { }

    public class Object {
        string n;
        internal bool destroyed;
        public virtual string name { get { return n; } set { n = value; } }

        // A destroyed object equals null, as in Unity.
        static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            // Only a GameObject can be copied here, and any other Object throws on the cast.
            // Unity's Instantiate also clones a component and returns the clone's matching
            // component.
            GameObject g = Copy((GameObject)original, null);
            g.name += "(Clone)";
            // The copy is always made active here. In Unity a clone keeps the original's active
            // state, so an inactive prefab gives an inactive clone.
            g.SetActive(true);
            g.transform.position = position;
            g.transform.rotation = rotation;
            foreach (MonoBehaviour b in g.GetComponentsInChildren<MonoBehaviour>()) b.Call("Awake");
            return g;
        }

        static GameObject Copy(GameObject original, Transform parent) {
            GameObject g = new GameObject(original.name) { tag = original.tag, layer = original.layer };
            g.SetActive(original.activeSelf);
            g.components.Clear();
            foreach (Component c in original.components) {
                // This is a member-by-member copy, so arrays, lists and references to objects
                // inside the copied hierarchy stay shared with the original. Unity instead gives
                // the clone its own serialized arrays and points such references at the clone's
                // objects.
                Component k = (Component)c.MemberwiseClone();
                g.Attach(k);
                if (k is Transform) {
                    g.transform = (Transform)k;
                    g.transform.children = new List<Transform>();
                    g.transform.p = parent;
                    if (parent != null) parent.children.Add(g.transform);
                }
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, g.transform);
            return g;
        }

        public static void Destroy(Object obj, float t = 0) {
            Engine.doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void Kill(Object obj) {
            GameObject g = obj as GameObject;
            if (g == null) {
                Component c = (Component)obj;
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
            foreach (GameObject o in g.Tree().ToList()) {
                o.destroyed = true;
                foreach (Component c in o.components) c.destroyed = true;
                Engine.objects.Remove(o);
            }
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        public Transform transform { get; internal set; }
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; }

        public GameObject(string name) {
            this.name = name;
            activeSelf = true;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        internal void Attach(Component c) {
            c.gameObject = this;
            components.Add(c);
        }

        // Active in the hierarchy: inactive objects (prefabs) get no messages, physics or finds.
        internal bool active { get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.active); } }

        internal IEnumerable<GameObject> Tree() {
            yield return this;
            foreach (Transform child in transform.children.ToList())
                foreach (GameObject g in child.gameObject.Tree()) yield return g;
        }

        /// <summary>
        /// Only sets the flag. Unity also sends OnEnable or OnDisable and runs a pending Awake when
        /// an object first becomes active; none of that happens here.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour && active) (c as MonoBehaviour).Call("Awake");
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        /// <summary>
        /// Inactive objects in the tree are included here, while Unity's default leaves out
        /// components on inactive objects.
        /// </summary>
        public T[] GetComponentsInChildren<T>() { return Tree().SelectMany(g => g.components.OfType<T>()).ToArray(); }

        public void SendMessage(string name, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Engine.Send(new[] { this }, name, value, options);
        }

        public void BroadcastMessage(string name, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            Engine.Send(Tree(), name, value, options);
        }

        /// <summary>
        /// An unknown tag gives an empty array here, whereas Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return Engine.objects.Where(g => g.active && g.tag == tag).ToArray();
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void BroadcastMessage(string name, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
            gameObject.BroadcastMessage(name, value, options);
        }
    }

    public class MonoBehaviour : Component {
        internal static readonly object NoReceiver = new object();
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool started;

        public void Invoke(string name, float t) { InvokeRepeating(name, t, 0); }

        public void InvokeRepeating(string name, float t, float rate) {
            Engine.timers.Add(new Engine.Timer { owner = this, method = name, at = Time.time + t, rate = rate, frame = Engine.frame });
        }

        // Calls a message by name, public or private, with 0 or 1 parameter. An exception in it is
        // logged and the frame goes on, as in Unity.
        internal object Call(string name, object value = null) {
            string key = GetType().FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m)) {
                methods[key] = m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            }
            if (m == null) return NoReceiver;
            try {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    // World pose from the parent's; no scale.
    public class Transform : Component {
        internal Vector3 lp;
        internal Quaternion lr = Quaternion.identity;
        internal Transform p;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localEulerAngles { set { lr = Quaternion.Euler(value); } }

        public Vector3 position {
            get { return p == null ? lp : p.position + p.rotation * lp; }
            set { lp = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position); }
        }

        public Quaternion rotation {
            get { return p == null ? lr : p.rotation * lr; }
            set { lr = p == null ? value : Quaternion.Inverse(p.rotation) * value; }
        }

        public Transform parent {
            get { return p; }
            set {
                Vector3 pos = position;
                Quaternion rot = rotation;
                if (p != null) p.children.Remove(this);
                p = value;
                if (p != null) p.children.Add(this);
                position = pos;
                rotation = rot;
            }
        }

        public Transform root { get { return p == null ? this : p.root; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 InverseTransformPoint(Vector3 point) { return Quaternion.Inverse(rotation) * (point - position); }
    }
}
