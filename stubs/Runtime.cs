// Stand-in for the engine's runtime services (UnityEngine Time, Debug, PlayerPrefs, Application,
// SceneManagement, Analytics, Input, Camera, colliders and Physics, Animator, audio, Resources): plain
// replacements written from the scripts' calls. The host side (Host.cs) drives them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    /// <summary>Saved values: in memory, and in Host.PrefsFile when one is set (Save writes it).</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            // With no PrefsFile set, Save writes nothing and the values live only in memory, where
            // Unity always writes them to the platform's store.
            if (Host.PrefsFile == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in values)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string text = pair.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
                lines.Add(kind + "\t" + pair.Key + "\t" + text.Replace("\\", "\\\\").Replace("\n", "\\n"));
            }
            File.WriteAllLines(Host.PrefsFile, lines);
        }

        internal static void Load(string path)
        {
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string text = parts[2].Replace("\\n", "\n").Replace("\\\\", "\\");
                if (parts[0] == "i") values[parts[1]] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[parts[1]] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[parts[1]] = text;
            }
        }
    }

    public static class Application
    {
        public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

        /// <summary>The device's network state; the host sets it, nothing is called.</summary>
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>Tells the host which scene was asked for.</summary>
        public static void LoadLevel(string name) { Host.AskScene(name); }
    }

    public class AudioClip : Object { }

    /// <summary>Keeps the clips it was asked to play, in order.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>A text asset shipped in the game's Resources folder, or null.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // Every type but TextAsset gives null, and only a .txt file under the app's own
            // Resources folder is read, where Unity loads any asset type from Resources.
            if (typeof(T) != typeof(TextAsset) || !File.Exists(file)) return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }

        public static void UnloadUnusedAssets() { }
    }

    public static class Input
    {
        internal static bool[] buttons = new bool[3];
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButton(int button) { return buttons[button]; }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 min { get { return center - size * 0.5f; } }
        public Vector3 max { get { return center + size * 0.5f; } }
    }

    /// <summary>An orthographic camera: orthographicSize world units from the screen's centre to its top.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public float pixelWidth = 1280f;
        public float pixelHeight = 720f;

        public Ray ScreenPointToRay(Vector3 screen)
        {
            // Only an orthographic projection is worked out, and the ray starts at the camera's
            // own position, where Unity also handles perspective cameras and starts the ray on the
            // near clip plane.
            float unit = 2f * orthographicSize / pixelHeight;
            Vector3 offset = new Vector3((screen.x - pixelWidth / 2f) * unit, (screen.y - pixelHeight / 2f) * unit, 0f);
            Quaternion r = transform.rotation;
            return new Ray(transform.position + r * offset, r * Vector3.forward);
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    /// <summary>A box, axis-aligned in the world, of size scaled by the object's scale.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1f, 1f, 1f);

        public override Bounds bounds
        {
            get
            {
                // Rotation moves only the centre here, where Unity's bounds enclose the rotated
                // box and so grow as it turns.
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.TransformPoint(center), new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)));
            }
        }
    }

    public static class Physics
    {
        /// <summary>The nearest active collider the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = new RaycastHit();
            float best = float.PositiveInfinity;
            foreach (GameObject go in Scene.objects.ToArray())
            {
                if (!go.inScene || !go.activeInHierarchy) continue;
                Collider c = go.GetComponent<Collider>();
                if (c == null || !c.enabled) continue;
                float d;
                if (Enter(ray, c.bounds, out d) && d <= maxDistance && d < best)
                {
                    best = d;
                    hit.collider = c;
                    hit.distance = d;
                }
            }
            return hit.collider != null;
        }

        static bool Enter(Ray ray, Bounds b, out float distance)
        {
            // near starts at 0, so a ray whose origin is inside a box hits it at distance 0, where
            // Unity's Raycast does not detect a collider the ray starts inside.
            float near = 0f, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { b.min.x, b.min.y, b.min.z };
            float[] hi = { b.max.x, b.max.y, b.max.z };
            distance = 0f;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) return false;
                    continue;
                }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            distance = near;
            return true;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>Keeps its bools and the triggers fired; its current state is the one the scene sets.</summary>
    public class Animator : Behaviour
    {
        public string currentState = string.Empty;
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public readonly List<string> triggers = new List<string>();

        public static int StringToHash(string name) { return name == null ? 0 : Hash(name); }

        static int Hash(string s)
        {
            unchecked
            {
                int h = (int)2166136261;
                foreach (char ch in s) h = (h ^ ch) * 16777619;
                return h;
            }
        }

        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { triggers.Add(name); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
        {
            // layer is ignored, and currentState is given for any layer, where Unity gives each
            // layer its own state.
            return new AnimatorStateInfo { nameHash = StringToHash(currentState) };
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// Only records the name through the host: no scene is unloaded or loaded, unlike Unity.
        /// </summary>
        public static void LoadScene(string name) { Host.AskScene(name); }
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Events sent, in order: name and arguments.</summary>
        public static readonly List<KeyValuePair<string, IDictionary<string, object>>> events = new List<KeyValuePair<string, IDictionary<string, object>>>();

        public static void CustomEvent(string name, IDictionary<string, object> args)
        {
            events.Add(new KeyValuePair<string, IDictionary<string, object>>(name, args));
            Console.Error.WriteLine("analytics: " + name + " " + string.Join(", ", args ?? new Dictionary<string, object>()));
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only named by a using in the scripts.</summary>
    public class EventSystem : MonoBehaviour { }
}
