// Stand-in for Unity's player loop and scene loading (the stand-in's own API, used by the console
// host and the tests): EngineHost steps frames of 1/30 s running Start, Update, coroutines,
// invokes and HOTween; SceneBuilder turns scene and prefab lines ("path Component... field=value")
// into objects and wires script fields by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        /// <summary>
        /// Unity's frame time follows the real frame rate, but here every frame counts as exactly
        /// 1/30 s, and HOTween is advanced by that same amount on each Step.
        /// </summary>
        public const float FrameTime = 1f / 30;
        private static Dictionary<string, string> scenes = new Dictionary<string, string>();
        private static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>Exceptions thrown by scripts; Unity logs them and goes on, and so does this.</summary>
        public static List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, string lines)
        {
            scenes[name] = lines;
        }

        /// <summary>Unloads the scene (OnDisable on its scripts, tweens and pools dropped) and builds the named one.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject root in Scene.roots.ToArray())
            {
                Object.Destroy(root);
            }
            Scene.roots.Clear();
            Holoville.HOTween.HOTween.tweens.Clear();
            PathologicalGames.PoolManager.Pools.Clear();
            Scene.name = name;
            foreach (GameObject root in SceneBuilder.Build(scenes[name], null))
            {
                root.inScene = true;
                Scene.roots.Add(root);
            }
            foreach (GameObject root in Scene.roots.ToArray())
            {
                root.Refresh();
            }
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static void Wait(float seconds)
        {
            for (int i = (int)Math.Ceiling(seconds / FrameTime - 0.001); i > 0; i--)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.frameCount++;
            Input.down = new HashSet<KeyCode>(pressed);
            pressed.Clear();
            List<MonoBehaviour> all = Running();
            foreach (MonoBehaviour mb in all)
            {
                if (!mb.started && mb.isEnabledNow)
                {
                    mb.started = true;
                    Guard(() => mb.Call("Start"));
                }
            }
            foreach (MonoBehaviour mb in all)
            {
                if (mb.started && mb.isEnabledNow)
                {
                    Guard(() => mb.Call("Update"));
                }
            }
            // In Unity GetKeyDown stays true for the whole frame, but here it is cleared right
            // after Update, so coroutines, Invoke targets and tweens run later in the same Step
            // never see the key.
            Input.down.Clear();
            RunCoroutines(Running(), false);
            foreach (MonoBehaviour mb in Running())
            {
                foreach (KeyValuePair<string, float> invoke in mb.invokes.ToArray())
                {
                    if (invoke.Value <= Time.time + 0.0001f && mb.invokes.Remove(invoke))
                    {
                        Guard(() => mb.Call(invoke.Key));
                    }
                }
            }
            Guard(() => Holoville.HOTween.HOTween.Update(FrameTime));
            RunCoroutines(Running(), true);
            if (Application.pendingLevel != null)
            {
                string level = Application.pendingLevel;
                Application.pendingLevel = null;
                LoadScene(level);
            }
        }

        /// <summary>Finds an object by path from a scene root, inactive ones too, active matches first.</summary>
        public static Transform Find(string path)
        {
            return Scene.Resolve(path, false);
        }

        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                Errors.Add(inner);
                Debug.Log("Exception: " + inner.GetType().Name + ": " + inner.Message + "\n" + inner.StackTrace);
            }
        }

        private static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> all = new List<MonoBehaviour>();
            foreach (GameObject root in Scene.roots.ToArray())
            {
                if (root.activeInHierarchy)
                {
                    root.Collect(all);
                }
            }
            return all.FindAll(mb => mb.gameObject.activeInHierarchy);
        }

        private static void RunCoroutines(List<MonoBehaviour> all, bool endOfFrame)
        {
            foreach (MonoBehaviour mb in all)
            {
                foreach (Coroutine co in mb.coroutines.ToArray())
                {
                    bool ready = co.endOfFrame == endOfFrame && mb.coroutines.Contains(co)
                        && (co.inner == null || co.inner.done)
                        && co.waitUntil <= Time.time + 0.0001f
                        && co.resumeFrame <= Time.frameCount;
                    if (ready)
                    {
                        Resume(mb, co);
                    }
                }
            }
        }

        internal static void Resume(MonoBehaviour mb, Coroutine co)
        {
            bool more = false;
            Guard(() => more = co.routine.MoveNext());
            if (!more)
            {
                co.done = true;
                mb.coroutines.Remove(co);
                return;
            }
            object current = co.routine.Current;
            co.endOfFrame = current is WaitForEndOfFrame;
            co.resumeFrame = co.endOfFrame ? Time.frameCount : Time.frameCount + 1;
            co.waitUntil = current is WaitForSeconds ? Time.time + ((WaitForSeconds)current).seconds : 0;
            co.inner = current as Coroutine;
            if (current is IEnumerator)
            {
                co.inner = mb.StartCoroutine((IEnumerator)current);
            }
        }
    }

    public static class SceneBuilder
    {
        private static Dictionary<string, Type> types = new Dictionary<string, Type>();

        internal static GameObject BuildPrefab(string name, string lines)
        {
            GameObject root = new GameObject(name, false);
            Build(lines, root);
            return root;
        }

        /// <summary>Builds the lines into objects outside the scene; returns the roots made.</summary>
        internal static List<GameObject> Build(string lines, GameObject prefabRoot)
        {
            List<GameObject> roots = new List<GameObject>();
            List<Component> made = new List<Component>();
            List<KeyValuePair<Component, string>> assignments = new List<KeyValuePair<Component, string>>();
            Func<string, Transform> find = path => prefabRoot != null
                ? (path == "." ? prefabRoot.transform : prefabRoot.transform.FindChild(path))
                : Scene.Walk(roots, path.Split('/'), false);
            foreach (string raw in lines.Split('\n'))
            {
                string[] tokens = raw.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length == 0 || tokens[0].StartsWith("#"))
                {
                    continue;
                }
                GameObject go = MakePath(tokens[0], prefabRoot, roots, find);
                Component last = null;
                for (int i = 1; i < tokens.Length; i++)
                {
                    int eq = tokens[i].IndexOf('=');
                    if (eq < 0)
                    {
                        last = go.AddComponent(FindType(tokens[i]));
                        made.Add(last);
                    }
                    else if (!SetObject(go, tokens[i].Substring(0, eq), tokens[i].Substring(eq + 1)))
                    {
                        assignments.Add(new KeyValuePair<Component, string>(last, tokens[i]));
                    }
                }
            }
            foreach (KeyValuePair<Component, string> a in assignments)
            {
                int eq = a.Value.IndexOf('=');
                FieldInfo f = a.Key.GetType().GetField(a.Value.Substring(0, eq));
                if (f == null)
                {
                    throw new ArgumentException("No field for " + a.Value + " on " + a.Key.GetType().Name);
                }
                f.SetValue(a.Key, Parse(f.FieldType, a.Value.Substring(eq + 1), find));
            }
            foreach (Component c in made)
            {
                Wire(c);
            }
            return roots;
        }

        private static GameObject MakePath(string path, GameObject prefabRoot, List<GameObject> roots, Func<string, Transform> find)
        {
            Transform existing = find(path);
            if (existing != null)
            {
                return existing.gameObject;
            }
            int slash = path.LastIndexOf('/');
            GameObject go = new GameObject(path.Substring(slash + 1), false);
            if (slash >= 0)
            {
                go.transform.SetParentSilently(MakePath(path.Substring(0, slash), prefabRoot, roots, find).transform);
            }
            else if (prefabRoot != null)
            {
                go.transform.SetParentSilently(prefabRoot.transform);
            }
            else
            {
                roots.Add(go);
            }
            return go;
        }

        /// <summary>tag, layer, active and pos (x,y,z) belong to the object; other keys to a script.</summary>
        private static bool SetObject(GameObject go, string key, string value)
        {
            if (key == "tag")
            {
                go.tag = value;
            }
            else if (key == "layer")
            {
                go.layer = int.Parse(value);
            }
            else if (key == "active")
            {
                go.SetActive(bool.Parse(value));
            }
            else if (key == "pos")
            {
                string[] p = value.Split(',');
                go.transform.localPosition = new Vector3(float.Parse(p[0], CultureInfo.InvariantCulture),
                    float.Parse(p[1], CultureInfo.InvariantCulture), float.Parse(p[2], CultureInfo.InvariantCulture));
            }
            else
            {
                return false;
            }
            return true;
        }

        private static object Parse(Type type, string value, Func<string, Transform> find)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in value.Split(','))
                {
                    list.Add(Parse(type.GetGenericArguments()[0], item, find));
                }
                return list;
            }
            if (type == typeof(GameObject))
            {
                return find(value).gameObject;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return find(value).gameObject.GetComponent(type);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static Type FindType(string name)
        {
            Type found;
            if (types.TryGetValue(name, out found))
            {
                return found;
            }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in a.GetTypes())
                {
                    if (t.Name == name && typeof(Component).IsAssignableFrom(t))
                    {
                        types[name] = t;
                        return t;
                    }
                }
            }
            throw new ArgumentException("No component type " + name);
        }

        /// <summary>Fills each public, non-hidden reference field still null: the descendant named
        /// like the field; else, for a script type, this object or an ancestor holding one; else a
        /// new child named like the field.</summary>
        private static void Wire(Component c)
        {
            // Unity never fills unassigned references, so a public field left empty in the scene
            // stays null. This stub fills such fields from the hierarchy and may create child
            // objects and components to do it, so a script that checks these fields for null
            // behaves differently here.
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type type = f.FieldType;
                bool isComponent = typeof(Component).IsAssignableFrom(type);
                if ((type != typeof(GameObject) && !isComponent) || f.GetValue(c) != null
                    || f.IsDefined(typeof(HideInInspector), false))
                {
                    continue;
                }
                Transform named = Descendant(c.transform, f.Name);
                object value = null;
                if (named == null && isComponent && type != typeof(Transform))
                {
                    for (Transform t = c.transform; t != null && value == null; t = t.parent)
                    {
                        value = t.gameObject.GetComponent(type);
                    }
                }
                if (value == null)
                {
                    if (named == null)
                    {
                        named = new GameObject(f.Name, false).transform;
                        named.SetParentSilently(c.transform);
                    }
                    value = type == typeof(GameObject) ? named.gameObject : (object)named.gameObject.GetComponent(type);
                    if (value == null && !type.IsAbstract)
                    {
                        Component added = named.gameObject.AddComponent(type);
                        value = added;
                        Wire(added);
                    }
                }
                f.SetValue(c, value);
            }
        }

        private static Transform Descendant(Transform t, string name)
        {
            Queue<Transform> queue = new Queue<Transform>(t.children);
            while (queue.Count > 0)
            {
                Transform next = queue.Dequeue();
                if (next.name == name)
                {
                    return next;
                }
                foreach (Transform child in next.children)
                {
                    queue.Enqueue(child);
                }
            }
            return null;
        }
    }
}
