// Stand-in for Unity's engine, which can't be had here: only the members that src/ and the start call.
// Scripts are called by name as Unity calls them, time runs in fixed simulated frames, and each change
// a player would see or hear prints one line.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();

        public string tag;

        public Transform transform;

        public bool activeSelf { get; private set; } = true;

        // Like a scene's object, it belongs to the scene being loaded.
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public void SetActive(bool value)
        {
            if (value != activeSelf)
                Engine.Print((value ? "shown " : "hidden ") + name);
            activeSelf = value;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;

        public Quaternion rotation;
    }

    public class MonoBehaviour : Component
    {
        public void Invoke(string methodName, float time) => Engine.Later(this, methodName, time);

        public void StartCoroutine(string methodName)
        {
            if (Engine.Send(this, methodName) is IEnumerator routine)
                Engine.Run(routine);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string bundleIdentifier;

        // Starts from whether the machine has a network up; a test may set it.
        public static NetworkReachability internetReachability { get; set; } = NetworkInterface.GetIsNetworkAvailable()
            ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        // Takes effect at the end of the frame; the last call wins.
        public static void LoadLevel(string name) => Engine.pending = name;

        public static void OpenURL(string url) => Engine.Print("open " + url);

        public static void Quit()
        {
            Engine.HasQuit = true;
            Engine.Print("quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print("log " + message);
    }

    /// <summary>Downloads an http or file URL as it is made; a failure sets error.</summary>
    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        readonly byte[] bytes;

        public string error { get; }

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                bytes = uri.IsFile ? File.ReadAllBytes(uri.LocalPath) : client.GetByteArrayAsync(uri).Result;
            }
            catch (Exception e)
            {
                error = e.GetBaseException().Message;
            }
        }

        public string data => Encoding.UTF8.GetString(bytes);

        // A PNG's size is read from its header; anything else gives an 8x8 placeholder, as Unity does.
        public Texture2D texture => bytes?.Length >= 24 && Encoding.ASCII.GetString(bytes, 1, 3) == "PNG"
            ? new Texture2D(BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16)), BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20)))
            : new Texture2D(8, 8);
    }

    public class Texture2D : Object
    {
        public int width, height;

        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { rect = rect };
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip) => Engine.Print("sound " + clip.name);
    }

    /// <summary>The stand-in's own calls for the start: the scenes to build, the frames to run, and what was printed.</summary>
    public static class Engine
    {
        public const int FrameMilliseconds = 20;

        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        public static readonly List<GameObject> Objects = new List<GameObject>();

        public static readonly List<string> Printed = new List<string>();

        public static bool HasQuit { get; internal set; }

        internal static string pending;

        static long now;

        static readonly List<(long due, MonoBehaviour target, string method)> invokes = new List<(long, MonoBehaviour, string)>();

        static readonly List<IEnumerator> coroutines = new List<IEnumerator>();

        public static void Reset()
        {
            Scenes.Clear();
            Objects.Clear();
            Printed.Clear();
            invokes.Clear();
            coroutines.Clear();
            PlayerPrefs.ints.Clear();
            HasQuit = false;
            pending = null;
            now = 0;
        }

        public static void Print(string line)
        {
            Printed.Add(line);
            Console.WriteLine(line);
        }

        public static MonoBehaviour[] Behaviours() => Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

        public static void Wait(double seconds)
        {
            for (var frames = Math.Round(seconds * 1000 / FrameMilliseconds); frames > 0; frames--)
                Frame();
        }

        // The scene that the frame before asked for loads first; then time passes, and the due invokes,
        // Update on the shown objects' behaviours and the coroutines run.
        public static void Frame()
        {
            while (pending != null)
                Load();
            now += FrameMilliseconds;
            foreach (var call in invokes.Where(c => c.due <= now).ToList())
            {
                invokes.Remove(call);
                Send(call.target, call.method);
            }
            foreach (var behaviour in Behaviours().Where(b => b.gameObject.activeSelf))
                Send(behaviour, "Update");
            foreach (var routine in coroutines.ToList())
                Step(routine);
        }

        // Drops the old scene's objects, invokes and coroutines, builds the new one, then calls Awake and Start.
        static void Load()
        {
            var scene = pending;
            pending = null;
            Objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            Print("scene " + scene);
            Scenes[scene]();
            var behaviours = Behaviours();
            foreach (var behaviour in behaviours)
                Send(behaviour, "Awake");
            foreach (var behaviour in behaviours)
                if (Send(behaviour, "Start") is IEnumerator routine)
                    Run(routine);
        }

        // Calls a script's method by name, private or public; an exception prints and the frame goes on.
        public static object Send(object target, string method, params object[] args)
        {
            var found = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                args.Select(a => a.GetType()).ToArray());
            try
            {
                return found?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Error(e.InnerException);
                return null;
            }
        }

        internal static void Later(MonoBehaviour target, string method, float seconds) =>
            invokes.Add((now + (long)Math.Round(seconds * 1000), target, method));

        internal static void Run(IEnumerator routine)
        {
            coroutines.Add(routine);
            Step(routine);
        }

        // Runs a coroutine to its next yield; a download is done by then, so any yield waits one frame.
        static void Step(IEnumerator routine)
        {
            try
            {
                if (!routine.MoveNext())
                    coroutines.Remove(routine);
            }
            catch (Exception e)
            {
                coroutines.Remove(routine);
                Error(e);
            }
        }

        static void Error(Exception e) => Print("error " + e.GetType().Name + ": " + e.Message);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text
        {
            get;
            set
            {
                if (value != field)
                    Engine.Print("text " + name + ": " + value);
                field = value;
            }
        }
    }

    public class Image : Component
    {
        public Sprite sprite
        {
            get;
            set
            {
                Engine.Print("image " + name + ": " + value.rect.width + "x" + value.rect.height);
                field = value;
            }
        }
    }
}
