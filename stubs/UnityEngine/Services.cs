// Stand-in for Unity's services and plain components: Application, Resources (text assets and
// .prefab line files under the output's Resources folder), PlayerPrefs (kept in a file when
// PlayerPrefs.FilePath is set), Input, Camera (plain orthographic mapping), and state holders for
// particles, animation, renderers, materials and colliders. AndroidJavaClass/AndroidJavaObject
// stand for the phone's Java side: each Call is written out through Debug.Log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static string pendingLevel;
        public static bool isQuit;

        public static string loadedLevelName { get { return Scene.name; } }

        /// <summary>The scene is swapped at the end of the frame, as in Unity.</summary>
        public static void LoadLevel(string name)
        {
            pendingLevel = name;
        }

        public static void Quit()
        {
            // Unity's Quit closes the player, but here it only sets isQuit and saves the prefs.
            isQuit = true;
            PlayerPrefs.Save();
            Debug.Log("Application.Quit");
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            Object asset;
            if (loaded.TryGetValue(path, out asset))
            {
                return asset;
            }
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (File.Exists(file + ".prefab"))
            {
                asset = SceneBuilder.BuildPrefab(Path.GetFileName(path), File.ReadAllText(file + ".prefab"));
            }
            else if (File.Exists(file + ".txt") || File.Exists(file + ".json"))
            {
                asset = new TextAsset { name = path, text = File.ReadAllText(File.Exists(file + ".txt") ? file + ".txt" : file + ".json") };
            }
            if (asset != null)
            {
                loaded[path] = asset;
            }
            return asset;
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>Where the prefs are kept between runs; null keeps them in memory only.</summary>
        public static string FilePath;
        private static Dictionary<string, string> values;

        private static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (FilePath != null && File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            values[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            // Unity returns the default when the key holds a string, but here the stored text is
            // parsed, so a numeric string reads as a number and any other text throws
            // FormatException.
            return Values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return Values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static void Save()
        {
            if (FilePath == null)
            {
                return;
            }
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Values)
            {
                lines.Add(pair.Key + "\t" + pair.Value);
            }
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>Forgets what is held in memory, so the next read loads FilePath again.</summary>
        public static void Reload()
        {
            values = null;
        }
    }

    public enum KeyCode
    {
        Escape,
        UpArrow,
        DownArrow,
    }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }
    }

    /// <summary>Orthographic: orthographicSize world units from the centre to the top edge.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float pixelWidth = 960;
        public float pixelHeight = 640;

        private float PixelsPerUnit { get { return pixelHeight / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = p - transform.position;
            // Camera rotation is ignored and z is just the offset from the camera's position,
            // unlike Unity, which measures along the camera's facing.
            return new Vector3(local.x * PixelsPerUnit + pixelWidth / 2, local.y * PixelsPerUnit + pixelHeight / 2, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - pixelWidth / 2) / PixelsPerUnit, (p.y - pixelHeight / 2) / PixelsPerUnit, p.z);
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class Material : Object
    {
        public Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string property, Color color)
        {
            values[property] = color;
        }

        public void SetFloat(string property, float value)
        {
            values[property] = value;
        }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial = new Material();

        public Material material
        {
            // Unity's material getter hands out a per-renderer copy on first use, but here it
            // returns the shared material itself, so changes reach every renderer holding that
            // Material.
            get { return sharedMaterial; }
            set { sharedMaterial = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class AndroidJavaObject
    {
        private string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("AndroidJavaObject.Call " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        private string className;

        public AndroidJavaClass(string className) : base(className)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            // Unity reads the static Java field, but here T is only constructed from the text
            // "class.field", so T needs a constructor that takes one string.
            return (T)Activator.CreateInstance(typeof(T), className + "." + fieldName);
        }
    }
}
