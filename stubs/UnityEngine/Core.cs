// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour): an object tree whose scripts get Awake/OnEnable/Start/
// Update/OnDisable by method name, coroutines and invokes. Frames are driven by EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>As in Unity, a destroyed object equals null.</summary>
        public static bool operator ==(Object x, Object y)
        {
            bool xNull = !x;
            bool yNull = !y;
            return xNull || yNull ? xNull && yNull : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Puts a copy of a prefab (a GameObject tree) into the scene.</summary>
        public static Object Instantiate(Object original)
        {
            // Only a GameObject is accepted here, so passing a component throws
            // InvalidCastException, unlike Unity, which copies the component's object and returns
            // the copied component. The copy also keeps the original's name, where Unity adds
            // (Clone).
            GameObject copy = GameObject.Copy((GameObject)original);
            copy.inScene = true;
            Scene.roots.Add(copy);
            copy.Refresh();
            return copy;
        }

        public static void Destroy(Object o)
        {
            // Destruction is immediate in this stub, and no OnDestroy is called on a component or
            // on the scripts of an object, unlike Unity, which destroys at the end of the frame
            // and calls OnDestroy.
            if (!o)
            {
                return;
            }
            Component c = o as Component;
            if (c != null)
            {
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && mb.isEnabledNow)
                {
                    mb.isEnabledNow = false;
                    mb.Call("OnDisable");
                }
                return;
            }
            GameObject go = (GameObject)o;
            go.SetActive(false);
            go.transform.parent = null;
            Scene.roots.Remove(go);
            go.MarkDestroyed();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (GameObject root in Scene.roots.ToArray())
            {
                T found = root.FindInTree<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    /// <summary>The loaded scene: its root objects and the name it was loaded under.</summary>
    internal static class Scene
    {
        internal static List<GameObject> roots = new List<GameObject>();
        internal static string name = string.Empty;

        /// <summary>A path from a root ("a/b"); a bare name with activeOnly is looked for anywhere,
        /// as GameObject.Find does. Active matches come first.</summary>
        internal static Transform Resolve(string path, bool activeOnly)
        {
            string[] parts = path.Split('/');
            if (parts.Length == 1 && activeOnly)
            {
                foreach (GameObject root in roots.ToArray())
                {
                    Transform found = Named(root.transform, path);
                    if (found != null)
                    {
                        return found;
                    }
                }
                return null;
            }
            return Walk(roots, parts, activeOnly);
        }

        private static Transform Named(Transform t, string name)
        {
            if (!t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (t.name == name)
            {
                return t;
            }
            foreach (Transform child in t.children.ToArray())
            {
                Transform found = Named(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static Transform Walk(List<GameObject> from, string[] parts, bool activeOnly)
        {
            List<Transform> tops = from.ConvertAll(go => go.transform);
            return Walk(tops, parts, 0, activeOnly);
        }

        internal static Transform Walk(Transform t, string[] parts, int i, bool activeOnly)
        {
            return Walk(t.children, parts, i, activeOnly);
        }

        private static Transform Walk(List<Transform> candidates, string[] parts, int i, bool activeOnly)
        {
            if (i == parts.Length)
            {
                return null;
            }
            for (int pass = 0; pass < (activeOnly ? 1 : 2); pass++)
            {
                foreach (Transform c in candidates.ToArray())
                {
                    if (c.name != parts[i] || c.gameObject.activeSelf != (pass == 0))
                    {
                        continue;
                    }
                    Transform found = i == parts.Length - 1 ? c : Walk(c.children, parts, i + 1, activeOnly);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool inScene;
        private bool active = true;
        private Transform tran;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tran = new Transform();
            tran.go = this;
            components.Add(tran);
            this.inScene = inScene;
            if (inScene)
            {
                Scene.roots.Add(this);
            }
        }

        public Transform transform { get { return tran; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!active || destroyed)
                {
                    return false;
                }
                return tran.parent == null ? inScene : tran.parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            active = value;
            Refresh();
        }

        /// <summary>
        /// A tag that is not defined just gives false in this stub, unlike Unity, which throws for
        /// a tag missing from its tag list.
        /// </summary>
        public bool CompareTag(string t)
        {
            return tag == t;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            Refresh();
            return c;
        }

        /// <summary>Finds an active object by name, or by a path from a root when it holds '/'.</summary>
        public static GameObject Find(string path)
        {
            Transform t = Scene.Resolve(path, true);
            return t == null ? null : t.gameObject;
        }

        /// <summary>Calls the named method (any visibility) on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MethodInfo m = Reflect.Method(c.GetType(), methodName);
                if (m != null)
                {
                    received = true;
                    EngineHost.Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value }));
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        internal T FindInTree<T>() where T : Component
        {
            if (!activeInHierarchy)
            {
                return null;
            }
            T mine = GetComponent<T>();
            if (mine != null)
            {
                return mine;
            }
            foreach (Transform child in tran.children.ToArray())
            {
                T found = child.gameObject.FindInTree<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Brings the scripts of this subtree in line with its state: Awake once when first
        /// active, then OnEnable / OnDisable; an object that goes inactive loses its coroutines.</summary>
        internal void Refresh()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            Collect(all);
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.awoken && mb.gameObject.activeInHierarchy && !mb.destroyed)
                {
                    mb.awoken = true;
                    mb.Call("Awake");
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                bool now = mb.gameObject.activeInHierarchy && mb.enabled && !mb.destroyed;
                if (now && !mb.isEnabledNow)
                {
                    mb.isEnabledNow = true;
                    mb.Call("OnEnable");
                }
                else if (!now && mb.isEnabledNow)
                {
                    mb.isEnabledNow = false;
                    mb.Call("OnDisable");
                }
                if (!mb.gameObject.activeInHierarchy)
                {
                    mb.coroutines.Clear();
                }
            }
        }

        internal void Collect(List<MonoBehaviour> all)
        {
            foreach (Component c in components)
            {
                if (c is MonoBehaviour)
                {
                    all.Add((MonoBehaviour)c);
                }
            }
            foreach (Transform child in tran.children.ToArray())
            {
                child.gameObject.Collect(all);
            }
        }

        internal void MarkDestroyed()
        {
            destroyed = true;
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in tran.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }

        /// <summary>Deep copy of a tree: objects, their public (serialized) script fields, and
        /// references inside the tree pointing at the copies.</summary>
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    // Public instance fields are what Unity serializes into a copy.
                    foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    {
                        // Private fields marked SerializeField are not copied in this stub, unlike
                        // Unity, which copies them. Every public field is copied whatever its
                        // type, even types Unity does not serialize.
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                    }
                }
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name, false);
            copy.active = original.active;
            copy.layer = original.layer;
            copy.tag = original.tag;
            map[original] = copy;
            map[original.tran] = copy.tran;
            copy.tran.localPosition = original.tran.localPosition;
            copy.tran.localScale = original.tran.localScale;
            copy.tran.localRotation = original.tran.localRotation;
            foreach (Component c in original.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.go = copy;
                if (c is Behaviour)
                {
                    ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in original.tran.children)
            {
                CopyTree(child.gameObject, map).tran.SetParentSilently(copy.tran);
            }
            return copy;
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            IList list = value as IList;
            // An array is returned as the same array, so the copy shares it and its references
            // still point into the original tree, unlike Unity, which copies serialized arrays and
            // remaps references to objects inside the copied tree.
            if (list != null && !(value is Array))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver,
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
            set { go.tag = value; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return go.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return go.GetComponents<T>();
        }

        public bool CompareTag(string t)
        {
            return go.CompareTag(t);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform parentTran;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation;

        public Transform parent
        {
            get { return parentTran; }
            // Setting the parent keeps localPosition, so the world position shifts with the new
            // parent, unlike Unity, where assigning parent keeps the world position and recomputes
            // the local one.
            set
            {
                SetParentSilently(value);
                go.Refresh();
            }
        }

        internal void SetParentSilently(Transform value)
        {
            if (parentTran != null)
            {
                parentTran.children.Remove(this);
            }
            else
            {
                Scene.roots.Remove(go);
            }
            parentTran = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            else if (go.inScene && !go.destroyed)
            {
                Scene.roots.Add(go);
            }
        }

        /// <summary>World position: the parents' positions added up (rotation and scale left out).</summary>
        public Vector3 position
        {
            get { return parentTran == null ? localPosition : parentTran.position + localPosition; }
            set { localPosition = parentTran == null ? value : value - parentTran.position; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>Finds a child by name, or a descendant by a path such as "a/b".</summary>
        public Transform FindChild(string path)
        {
            return Scene.Walk(this, path.Split('/'), 0, false);
        }

        /// <summary>
        /// The move is added straight to localPosition, ignoring the object's rotation, unlike
        /// Unity, whose Translate moves along the object's own axes by default.
        /// </summary>
        public void Translate(Vector3 move)
        {
            localPosition += move;
        }
    }

    public class Behaviour : Component
    {
        private bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (go != null)
                {
                    go.Refresh();
                }
            }
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal string methodName;
        internal float waitUntil;
        internal int resumeFrame;
        internal bool endOfFrame;
        internal Coroutine inner;
        internal bool done;
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, isEnabledNow;
        internal List<Coroutine> coroutines = new List<Coroutine>();
        internal List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

        internal object Call(string method)
        {
            MethodInfo m = Reflect.Method(GetType(), method);
            if (m == null || m.GetParameters().Length != 0)
            {
                return null;
            }
            object result = null;
            EngineHost.Guard(() => result = m.Invoke(this, null));
            if (result is IEnumerator)
            {
                StartCoroutine((IEnumerator)result);
            }
            return result;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no matching method leaves m null and throws here, unlike Unity, which
            // logs that the coroutine couldn't be started and carries on.
            MethodInfo m = Reflect.Method(GetType(), methodName);
            return StartCoroutine((IEnumerator)m.Invoke(this, null), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { routine = routine, methodName = methodName };
            coroutines.Add(co);
            EngineHost.Resume(this, co);
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            coroutines.RemoveAll(co => co.methodName == methodName);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            coroutines.RemoveAll(co => co.routine == routine);
        }

        public void Invoke(string methodName, float time)
        {
            invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            invokes.RemoveAll(i => i.Key == methodName);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    /// <summary>
    /// This attribute has no effect in this stub. In Unity it makes the script's callbacks run in
    /// the editor outside play mode.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }

    internal static class Reflect
    {
        private const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private static Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        /// <summary>The most derived method of the name taking at most one argument, looked up once a type.</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(All | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }
    }
}
