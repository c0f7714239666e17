// Stand-in for assorted Unity classes (not the real engine): Time, Screen, Debug, Application, Resources, assets, Animator, Collider, WWW, video, attributes, events.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is fixed at 1/60 whatever time really passes, unlike Unity, which measures the last
        /// frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1920 by 1080, unlike Unity, which reports the real display
        /// or window size.
        /// </summary>
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        static string dataPath;

        // A setting: PERSISTENT_DATA_PATH, else <LocalApplicationData>/timeline-app; tests may set it.
        public static string persistentDataPath
        {
            get => dataPath ??= Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") is string p && p.Length > 0
                ? p
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "timeline-app");
            set => dataPath = value;
        }

        /// <summary>
        /// This property is settable here, unlike Unity's read-only value. It starts as a local
        /// network connection whatever the real network is.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        // The device's browser is not rebuilt: the address is printed.
        public static void OpenURL(string url) => Console.WriteLine("Open URL: " + url);
    }

    public static class Resources
    {
        // A prefab registered with Host.RegisterPrefab, else a TextAsset from <build output>/Resources/<path>.*, else null.
        public static Object Load(string path)
        {
            if (Host.prefabs.TryGetValue(path, out Prefab prefab))
            {
                return prefab;
            }
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            // Any file with the matching name becomes a TextAsset, and the first name in ordinal
            // order wins. Unity instead returns the asset type that fits the file, such as a
            // texture for an image.
            string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
            Array.Sort(files, StringComparer.Ordinal);
            return files.Length == 0 ? null : new TextAsset(File.ReadAllText(files[0])) { name = Path.GetFileName(full) };
        }
    }

    public class TextAsset : Object
    {
        internal TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    // A blank placeholder image with a name and a size.
    public class Sprite : Object
    {
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            rect = new Rect(width, height);
        }

        public Rect rect { get; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public struct AnimatorStateInfo
    {
        readonly string stateName;

        internal AnimatorStateInfo(string stateName)
        {
            this.stateName = stateName;
        }

        /// <summary>
        /// Only the bare state name matches here. Unity also accepts the full layer-qualified path.
        /// </summary>
        public bool IsName(string name) => stateName == name;
    }

    // The current state is the last added state whose required bools are all true. As in Unity, it is taken up once a
    // frame after Update, so a SetBool shows in the state on a later frame.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<(string name, string[] required)> states = new List<(string, string[])>();

        public void SetBool(string name, bool value) => bools[name] = value;

        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;

        /// <summary>
        /// layerIndex is ignored, since there is a single set of states.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(currentStateName);

        // Host-facing: declares a state and the bools that lead to it.
        public void AddState(string stateName, params string[] requiredBools) => states.Add((stateName, requiredBools));

        public string currentStateName { get; private set; } = "";

        internal void Advance()
        {
            for (int i = states.Count - 1; i >= 0; i--)
            {
                if (Array.TrueForAll(states[i].required, GetBool))
                {
                    currentStateName = states[i].name;
                    return;
                }
            }
            currentStateName = "";
        }
    }

    // A box: world box = transform.position +- size * lossyScale / 2. Overlaps are tested once a frame by Host.
    public class Collider : Component
    {
        /// <summary>
        /// Unity's Collider has no size, since BoxCollider carries size and center. Here every
        /// collider is a box with no center offset, and rotation is ignored in Overlaps.
        /// </summary>
        public Vector3 size { get; set; }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Axis(a.x, Math.Abs(size.x * sa.x) / 2f, b.x, Math.Abs(other.size.x * sb.x) / 2f)
                && Axis(a.y, Math.Abs(size.y * sa.y) / 2f, b.y, Math.Abs(other.size.y * sb.y) / 2f)
                && Axis(a.z, Math.Abs(size.z * sa.z) / 2f, b.z, Math.Abs(other.size.z * sb.z) / 2f);
        }

        // Overlapping extents; a flat (zero-size) side counts when it touches the other box.
        static bool Axis(float ca, float ha, float cb, float hb)
        {
            float lo = Math.Max(ca - ha, cb - hb), hi = Math.Min(ca + ha, cb + hb);
            return hi > lo || (hi == lo && (ha == 0f || hb == 0f));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        /// <summary>
        /// The required type is ignored. Unity adds the required component automatically when this
        /// one is added.
        /// </summary>
        public RequireComponent(Type requiredComponent)
        {
        }
    }

    // A real download in the background: HttpClient for http/https, a file read for file://.
    public class WWW : IDisposable
    {
        // Host-facing URL mapping: a url starting with a key has it replaced by the value. From URL_MAP ("from=to;from=to").
        public static Dictionary<string, string> urlMap = ParseMap(Environment.GetEnvironmentVariable("URL_MAP"));

        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        long bytesRead;
        long length = -1;
        byte[] data;
        volatile bool done;

        public WWW(string url)
        {
            string mapped = MapUrl(url);
            Task.Run(() => Download(mapped));
        }

        public bool isDone => done;
        public string error { get; private set; }
        public byte[] bytes => done && data != null ? data : Array.Empty<byte>();

        public float progress
        {
            get
            {
                if (done)
                {
                    return 1f;
                }
                long total = Interlocked.Read(ref length);
                return total > 0 ? Math.Min(1f, (float)Interlocked.Read(ref bytesRead) / total) : 0f;
            }
        }

        public void Dispose() => cancel.Cancel();

        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");

        static string MapUrl(string url)
        {
            foreach (KeyValuePair<string, string> pair in urlMap)
            {
                if (url.StartsWith(pair.Key, StringComparison.Ordinal))
                {
                    return pair.Value + url.Substring(pair.Key.Length);
                }
            }
            return url;
        }

        static Dictionary<string, string> ParseMap(string text)
        {
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (string pair in (text ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq > 0)
                {
                    map[pair.Substring(0, eq).Trim()] = pair.Substring(eq + 1).Trim();
                }
            }
            return map;
        }

        async Task Download(string url)
        {
            try
            {
                Stream source;
                HttpResponseMessage response = null;
                if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
                {
                    response = await http.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancel.Token);
                    Interlocked.Exchange(ref length, response.Content.Headers.ContentLength ?? -1);
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                    source = await response.Content.ReadAsStreamAsync(cancel.Token);
                }
                else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
                {
                    source = File.OpenRead(new Uri(url).LocalPath);
                    Interlocked.Exchange(ref length, source.Length);
                }
                else
                {
                    throw new NotSupportedException("Unsupported URL: " + url);
                }
                using (response)
                using (source)
                {
                    MemoryStream buffer = new MemoryStream();
                    byte[] chunk = new byte[81920];
                    int n;
                    while ((n = await source.ReadAsync(chunk, 0, chunk.Length, cancel.Token)) > 0)
                    {
                        buffer.Write(chunk, 0, n);
                        Interlocked.Add(ref bytesRead, n);
                    }
                    data = buffer.ToArray();
                }
            }
            catch (Exception e)
            {
                // A failed or cancelled download ends with no bytes
                error = e.Message;
            }
            done = true;
        }
    }
}

namespace UnityEngine.Video
{
    // The video renderer is not rebuilt: Play prints what would play.
    public class VideoPlayer : Behaviour
    {
        public string url { get; set; } = "";

        public void Play()
        {
            Console.WriteLine("Playing video: " + url);
        }
    }
}

namespace UnityEngine.Networking
{
    // Placeholder so the namespace exists: the app only has `using UnityEngine.Networking;`.
    public class UnityWebRequest
    {
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}
