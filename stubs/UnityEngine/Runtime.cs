// Stand-in for the Unity engine's player loop and services (Unity cannot run here).
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class FrameLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> pending = new List<Object>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();

        public static void RunFrame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, behaviours);
            foreach (MonoBehaviour b in behaviours)
                if (!started.Contains(b) && Live(b)) { started.Add(b); Call(b, "Start"); }
            foreach (MonoBehaviour b in behaviours) if (Live(b)) Call(b, "Update");
            foreach (MonoBehaviour b in behaviours) if (Live(b)) Call(b, "LateUpdate");
            ProcessDestroys();
        }

        public static void Reset()
        {
            roots.Clear();
            pending.Clear();
            started.Clear();
            Resources.cache.Clear();
            Time.timeScale = 1;
            Application.ClearQuitting();
        }

        static void Collect(GameObject g, List<MonoBehaviour> into)
        {
            if (g.destroyed || !g.activeSelf) return;
            foreach (Component c in g.list)
                if (c is MonoBehaviour b) into.Add(b);
            foreach (Transform child in g.transform.children.ToArray()) Collect(child.gameObject, into);
        }

        static bool Live(MonoBehaviour b) => !b.gameObject.destroyed && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string name)
        {
            System.Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (System.Type t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(name, flags, null, System.Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static void ProcessDestroys()
        {
            Object[] list = pending.ToArray();
            pending.Clear();
            foreach (Object o in list)
            {
                if (o is GameObject g && !g.destroyed)
                {
                    g.transform.Unlink();
                    MarkDestroyed(g);
                }
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            foreach (Transform child in g.transform.children) MarkDestroyed(child.gameObject);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        public static float Range(float min, float max) => min + (max - min) * (rng.Next(16777217) / 16777216f);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)System.Math.Floor(f);
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output in this stub, whereas Unity sends the message to its console
        /// and log.
        /// </summary>
        public static void Log(object message) => System.Console.WriteLine(message);
    }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;
    }

    public class Sprite : Object { }

    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;
        public string text { get; }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, System.Type type)
        {
            string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
            string last = path.Substring(path.LastIndexOf('/') + 1);
            Object found = null;
            if (File.Exists(file + ".xml"))
                found = new TextAsset(File.ReadAllText(file + ".xml")) { name = last };
            else if (cache.TryGetValue(path, out GameObject template))
                found = template;
            else if (File.Exists(file + ".prefab"))
            {
                // A .prefab file yields only an empty GameObject named after the path's last part
                // here, cached per path, whereas Unity loads the prefab with its components and
                // children.
                template = new GameObject(last);
                template.transform.Unlink();
                found = cache[path] = template;
            }
            return type.IsInstanceOfType(found) ? found : null;
        }
    }

    public static class Application
    {
        static string dataPath;
        static readonly char sep = Path.DirectorySeparatorChar;

        public static event System.Action quitting;

        /// <summary>
        /// Unlike Unity's read-only property, which has no trailing separator, this one can be set,
        /// ends in a separator and creates the folder.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                dataPath ??= Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "KingdomDemons") + sep;
                Directory.CreateDirectory(dataPath);
                return dataPath;
            }
            set
            {
                dataPath = value.EndsWith(sep) ? value : value + sep;
                Directory.CreateDirectory(dataPath);
            }
        }

        /// <summary>
        /// Only raises quitting in this stub, whereas Unity also shuts the player down.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
        /// <summary>
        /// Only prints the address here, whereas Unity opens it with the system.
        /// </summary>
        public static void OpenURL(string url) => System.Console.WriteLine("OpenURL: " + url);
        internal static void ClearQuitting() => quitting = null;
    }
}
