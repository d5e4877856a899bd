// Stand-in for the Unity engine: coroutines and their yield instructions, Time, Debug, PlayerPrefs (in memory for
// one run), Application, Resources (TextAssets from Assets/Resources, prefabs from play's registry, blank
// placeholder art), WWW reading file:// URLs, TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Phase { Update, Fixed }
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        object waiting;
        float resumeTime;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            if (routine != null) stack.Push(routine);
            else done = true;
        }

        internal void Stop()
        {
            done = true;
            owner.coroutines.Remove(this);
        }

        internal void Tick(Phase phase)
        {
            if (done) return;
            if (owner == null) { Stop(); return; }
            switch (waiting)
            {
                case WaitForFixedUpdate _ when phase != Phase.Fixed: return;
                case WaitForFixedUpdate _: break;
                case WaitForSeconds _ when phase != Phase.Update || Time.time < resumeTime - 1e-5f: return;
                case Coroutine other when !other.done: return;
                case null when phase != Phase.Update || Time.frameCount < resumeFrame: return;
                default:
                    if (phase != Phase.Update) return;
                    break;
            }
            Step();
        }

        /// <summary>Runs the routine to its next yield.</summary>
        internal void Step()
        {
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) { Stop(); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = y;
                if (y is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                resumeFrame = Time.frameCount + 1;
                if (y is WWW) continue;
                return;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
        internal static float fixedDeltaTime { get; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float realtimeSinceStartup { get; internal set; }
        internal static int frameCount { get; set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output here rather than to Unity's log and console; LogWarning
        /// and LogError only add a prefix.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        internal static void LogError(object message) => Console.WriteLine("Error: " + message);
        internal static void LogException(Exception e) => Console.WriteLine(e);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    }

    public static class Application
    {
        /// <summary>The build output's Assets folder, where src/Assets is copied.</summary>
        public static string dataPath => Path.Combine(AppContext.BaseDirectory, "Assets");
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";
        internal static bool quit;
        /// <summary>
        /// Only sets a flag here; Unity closes the player.
        /// </summary>
        public static void Quit() { quit = true; }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        /// <summary>Prefabs and other assets that play registers under their Resources path.</summary>
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static Object Load(string path) => Load<Object>(path);
        public static Object Load(string path, Type type) => Find(path, type);
        public static T Load<T>(string path) where T : Object => (T)Find(path, typeof(T));
        public static T[] LoadAll<T>(string path) where T : Object
        {
            T one = Load<T>(path);
            if (one == null) return new T[0];
            // Unlike Unity, which returns every asset at the path, this gives two items: blank
            // placeholders for Sprite or Texture types, otherwise the single loaded object twice.
            return Enumerable.Range(0, 2).Select(i => (T)Placeholder(path + "_" + i, typeof(T)) ?? one).ToArray();
        }

        static Object Find(string path, Type type)
        {
            if (registry.TryGetValue(path, out Object o))
            {
                if (type.IsInstanceOfType(o)) return o;
                if (o is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            string file = Directory.Exists(Path.Combine(Application.dataPath, "Resources"))
                ? Directory.GetFiles(Path.Combine(Application.dataPath, "Resources"), "*", SearchOption.AllDirectories)
                    .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(Path.Combine(Application.dataPath, "Resources"), f), null).Replace('\\', '/') == path)
                : null;
            if (file != null && type.IsAssignableFrom(typeof(TextAsset))) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileNameWithoutExtension(file) };
            // A path with no registered object and no TextAsset file gives a blank Sprite or
            // Texture2D here, where Unity returns null; other types still give null.
            return Placeholder(path, type);
        }

        /// <summary>Missing art: a blank Sprite or Texture2D named after the path (untyped: the Texture2D, an image's main asset).</summary>
        static Object Placeholder(string path, Type type)
        {
            Type t = type == typeof(Sprite) ? typeof(Sprite) : type == typeof(Object) || type == typeof(Texture2D) || type == typeof(Texture) ? typeof(Texture2D) : null;
            if (t == null) return null;
            string key = t.Name + ":" + path;
            if (!placeholders.TryGetValue(key, out Object o))
                placeholders[key] = o = t == typeof(Sprite) ? (Object)new Sprite() { name = path } : new Texture2D(1, 1) { name = path };
            return o;
        }
    }

    public class WWW
    {
        public string text { get; }
        public bool isDone => true;
        /// <summary>
        /// Reads a local file at once instead of downloading; a missing file gives empty text with
        /// isDone true, where Unity's WWW would report an error.
        /// </summary>
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            if (File.Exists(path)) text = File.ReadAllText(path);
            else text = "";
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal struct Scene
    {
        internal string name { get; set; }
    }

    public static class SceneManager
    {
        /// <summary>play's builder for each scene name.</summary>
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;
        static Scene active;
        internal static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) { pending = sceneName; }
        /// <summary>
        /// The index counts registered builders in dictionary order, not Unity's build settings
        /// list.
        /// </summary>
        public static void LoadScene(int index) { pending = builders.Keys.ElementAt(index); }

        internal static void LoadNow(string sceneName)
        {
            if (!builders.TryGetValue(sceneName, out Action build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            active = new Scene { name = sceneName };
            Engine.LoadScene(build);
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            LoadNow(name);
        }
    }
}
