// Stand-in for the Unity engine: the object model (Object with its fake null, GameObject, Component,
// Behaviour, MonoBehaviour), Find, Destroy, DontDestroyOnLoad and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Object keeps Unity's fake null: a destroyed instance compares equal to null and converts to
    /// false. A GameObject registers with Engine when built and keeps its components in order, with
    /// its Transform first. Cloner carries out Instantiate in steps. It copies the hierarchy, then
    /// the serialized fields, with references pointing into the copy. Last, it announces every new
    /// component and wakes the copy.
    /// </summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID () { return id; }

        static bool IsNull (Object o) { return (object)o == null || o.destroyed; }

        public static bool operator == (Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }

        public static bool operator != (Object a, Object b) { return !(a == b); }

        public static implicit operator bool (Object o) { return !IsNull(o); }

        public override bool Equals (object other) { return other is Object o ? this == o : other == null && destroyed; }

        public override int GetHashCode () { return id; }

        /// <summary>
        /// Uses the short type name, whereas Unity prints the full name, such as
        /// UnityEngine.GameObject.
        /// </summary>
        public override string ToString () { return name + " (" + GetType().Name + ")"; }

        public static void Destroy (Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad (Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go == null) return;
            if (go.transform.parent != null) { Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects"); return; }
            go.dontDestroy = true;
        }

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            return (T)Cloner.Clone(original, position, rotation, parent);
        }

        public static T FindObjectOfType<T> () where T : Object
        {
            List<T> found = Engine.Find<T>(false, true);
            return found.Count > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T> () where T : Object { return Engine.Find<T>(false, false).ToArray(); }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }

        public T GetComponent<T> () { return go.GetComponent<T>(); }
        public T GetComponentInParent<T> () { return go.GetComponentInParent<T>(); }
        public T GetComponentInChildren<T> (bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour mb && go.activeInHierarchy && mb.awoken)
                {
                    if (value) Engine.Wake(go); else Engine.Disable(mb);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && go != null && go.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableSent, started;

        public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine (string methodName)
        {
            Messages.Msg m = Messages.Find(GetType(), methodName);
            if (m == null || m.parameter != null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            return StartCoroutine((IEnumerator)m.method.Invoke(this, null));
        }

        public void StopCoroutine (IEnumerator routine) { Engine.StopCoroutine(this, routine); }

        public void StopCoroutine (Coroutine routine) { if (routine != null) routine.done = true; }

    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, asset, dontDestroy, pendingDestroy;
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, which throws for a tag not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public Transform transform { get; private set; }

        public GameObject () : this("New Game Object") { }

        public GameObject (string name)
        {
            this.name = name;
            transform = new Transform();
            transform.go = this;
            components.Add(transform);
            Engine.Register(this);
        }

        /// <summary>A template root (asset): no messages, not found by Find, kept across scene loads.</summary>
        public static GameObject CreatePrefab (string name)
        {
            GameObject go = new GameObject(name);
            go.asset = true;
            return go;
        }

        public bool activeSelf { get { return activeSelf_; } }

        /// <summary>The one scene there is: the active one.</summary>
        public SceneManagement.Scene scene { get { return SceneManagement.SceneManager.GetActiveScene(); } }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (!t.go.activeSelf_) return false;
                }
                return true;
            }
        }

        public void SetActive (bool value)
        {
            if (activeSelf_ == value) return;
            bool was = activeInHierarchy;
            activeSelf_ = value;
            if (value && activeInHierarchy) Engine.Wake(this);
            else if (!value && was) Engine.Deactivate(this);
        }

        public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent (Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Engine.Added(c);
            if (activeInHierarchy) Engine.Wake(this);
            return c;
        }

        public T GetComponent<T> ()
        {
            for (int i = 0; i < components.Count; i++)
            {
                if (components[i] is T t && !components[i].destroyed) return t;
            }
            return default(T);
        }

        public T GetComponentInParent<T> ()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.go.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T> (bool includeInactive = false)
        {
            if (!includeInactive && !activeInHierarchy) return default(T);
            T c = GetComponent<T>();
            if (c != null) return c;
            foreach (Transform child in transform.children)
            {
                c = child.go.GetComponentInChildren<T>(includeInactive);
                if (c != null) return c;
            }
            return default(T);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int kind;            // 0 next frame, 1 seconds, 2 end of frame, 3 async operation, 4 other coroutine, 5 real seconds
        internal double resumeAt;
        internal int stepFrame;
        internal object waitOn;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds (float seconds) { this.seconds = seconds; }
    }

    /// <summary>Waits in unscaled time, so it ends while Time.timeScale is 0.</summary>
    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime (float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Only ever 0 or 1 here, whereas Unity reports fractional progress.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public bool allowSceneActivation = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    /// <summary>Instantiate: deep copy of a GameObject hierarchy with its serialized fields, references inside it remapped.</summary>
    static class Cloner
    {
        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Clone (Object original, Vector3 position, Quaternion rotation, Transform parent)
        {
            GameObject src = original is Component oc ? oc.gameObject : original as GameObject;
            // Any other Object type, such as a Material, throws here, unlike Unity, which can
            // clone any Object.
            if (src == null) throw new ArgumentException("Instantiate supports GameObjects and Components only");
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<Component[]> pairs = new List<Component[]>();
            GameObject root = Copy(src, map, pairs);
            root.name = src.name + "(Clone)";
            foreach (Component[] pair in pairs)
            {
                foreach (FieldInfo f in Fields(pair[0].GetType()))
                {
                    f.SetValue(pair[1], CopyValue(f.GetValue(pair[0]), map, 0));
                }
            }
            if (parent != null) root.transform.SetParent(parent, false);
            root.transform.SetPositionAndRotation(position, rotation);
            foreach (GameObject g in Engine.Subtree(root))
            {
                foreach (Component c in g.components) Engine.Added(c);
            }
            if (root.activeInHierarchy) Engine.Wake(root);
            return map[original];
        }

        static GameObject Copy (GameObject src, Dictionary<Object, Object> map, List<Component[]> pairs)
        {
            GameObject go = new GameObject(src.name);
            map[src] = go;
            go.tag = src.tag;
            go.layer = src.layer;
            go.activeSelf_ = src.activeSelf_;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            for (int i = 1; i < src.components.Count; i++)
            {
                Component sc = src.components[i];
                if (sc.destroyed) continue;
                Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
                c.go = go;
                go.components.Add(c);
                map[sc] = c;
                pairs.Add(new[] { sc, c });
            }
            foreach (Transform child in st.children)
            {
                if (child.go.destroyed) continue;
                Copy(child.go, map, pairs).transform.SetParent(t, false);
            }
            return go;
        }

        static FieldInfo[] Fields (Type type)
        {
            FieldInfo[] fields;
            if (fieldCache.TryGetValue(type, out fields)) return fields;
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (Serializable(f.FieldType)) list.Add(f);
                }
            }
            fields = list.ToArray();
            fieldCache[type] = fields;
            return fields;
        }

        static bool Serializable (Type t)
        {
            if (t.IsArray) return Serializable(t.GetElementType());
            // Lists of lists and arrays of arrays pass this check through recursion, whereas Unity
            // does not serialize such nested collections.
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            // Every value type counts, including structs without [Serializable]. Unity leaves such
            // structs at their default in a clone, but here they are copied.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t));
        }

        static object CopyValue (object v, Dictionary<Object, Object> map, int depth)
        {
            // Structs are returned as they are, so a list or array inside a struct field is shared
            // by the original and the clone. Unity serializes such a struct and gives the clone
            // its own copy.
            if (v == null || v is string || v.GetType().IsValueType) return v;
            if (v is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in list) copy.Add(CopyValue(e, map, depth));
                return copy;
            }
            if (depth > 7) return v;
            object c = Activator.CreateInstance(v.GetType(), true);
            foreach (FieldInfo f in Fields(v.GetType())) f.SetValue(c, CopyValue(f.GetValue(v), map, depth + 1));
            return c;
        }
    }
}
