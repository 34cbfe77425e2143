// Stand-in for the Unity engine (namespace UnityEngine): objects, components, the frame loop,
// messages, coroutines, scenes and prefabs, written from what the game's scripts call. Not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o) => (object)o != null && o.Alive;
        public static bool operator ==(Object a, Object b)
        {
            bool an = !a, bn = !b;
            return an || bn ? an == bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object ob ? this == ob : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original)
        {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            // The clone keeps the source's name and tag, where Unity appends (Clone) to the name,
            // so lookups by name match clones as well.
            GameObject clone = Engine.Clone(source, null, map);
            foreach (var pair in map)
                if (pair.Key is Component from) Engine.CopyFields(from, (Component)pair.Value, map);
            Engine.Activate(clone);
            return map[original];
        }
        public static void Destroy(Object o) { Engine.doomed.Add(o); }
        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o is Component c ? c.gameObject : (GameObject)o;
            go.transform.root.gameObject.keep = true;
        }
        public static Object FindObjectOfType(Type type) =>
            Engine.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                  .FirstOrDefault(c => type.IsInstanceOfType(c) && c);
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keep;
        bool active = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool prefab)
        {
            this.name = name;
            isPrefab = prefab;
            transform = (Transform)AddRaw(typeof(Transform));
            Engine.objects.Add(this);
        }
        internal override bool Alive => !destroyed && !transform.root.gameObject.isPrefab;
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            var before = Engine.ActiveSet(this);
            active = value;
            if (!Alive || Engine.loading) return;
            if (value) Engine.Activate(this);
            else foreach (var g in before) Engine.Deactivated(g);
        }
        internal void SetActiveRaw(bool value) { active = value; }
        internal Component AddRaw(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            components.Add(c);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = AddRaw(type);
            if (!Engine.loading && activeInHierarchy && Alive) Engine.Awaken(c);
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>Host-facing: all components of this object.</summary>
        public Component[] GetComponents() => components.ToArray();
        /// <summary>
        /// Inactive children are searched too, as is this object when inactive, while Unity's
        /// default call skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            GetComponent<T>() is T t && t != null ? t : transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(x => x != null);
        public void SendMessage(string method, object arg = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool found = false;
            foreach (var c in components.ToArray())
            {
                var m = Engine.Method(c.GetType(), method, arg);
                if (m == null) continue;
                found = true;
                Engine.Guard(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }));
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + method + " has no receiver on " + name);
        }
        public void SendMessage(string method, SendMessageOptions options) => SendMessage(method, null, options);
        /// <summary>
        /// A tag no object carries gives null here, where Unity throws for a tag missing from its
        /// tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        /// <summary>Host-facing: a live object by name, active or not (the host's button presses).</summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        internal override bool Alive => !destroyed && go.Alive;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public void SendMessage(string method, object arg, SendMessageOptions options) => go.SendMessage(method, arg, options);
        public void SendMessage(string method, SendMessageOptions options) => go.SendMessage(method, null, options);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool Running => enabled && go.activeInHierarchy && this;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Routine> routines = new List<Routine>();
        internal readonly List<(float at, string method)> invokes = new List<(float, string)>();

        public Coroutine StartCoroutine(string method)
        {
            var m = Engine.Method(GetType(), method, null);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            routines.Add(r);
            r.Step();
            return new Coroutine();
        }
        public void StopAllCoroutines() { routines.Clear(); }
        public void Invoke(string method, float time) { invokes.Add((Time.time + time, method)); }
    }

    public sealed class Coroutine { }
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    internal class Routine
    {
        internal IEnumerator body;
        internal float resumeAt;
        internal int frame;
        internal bool done;
        internal void Step()
        {
            frame = Engine.frame;
            if (!Engine.Guard(() => done = !body.MoveNext()) || done) { done = true; return; }
            // Any other yielded value, including null, a nested IEnumerator or a Coroutine, waits
            // one frame; Unity instead runs a nested routine to its end before resuming this one.
            resumeAt = body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    public sealed class Transform : Component
    {
        Transform parentTf;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition, localScale = Vector3.one, localEulerAngles;

        public Transform parent
        {
            get => parentTf;
            set
            {
                Vector3 world = position;
                parentTf?.children.Remove(this);
                parentTf = value;
                value?.children.Add(this);
                position = world;
            }
        }
        public Transform root => parentTf is null ? this : parentTf.root;
        public Vector3 position
        {
            // Parent scale and rotation are ignored, unlike Unity: with a parent at x 2 scaled by
            // 2 and a local x of 1, the world x is 3 here, while Unity gives 4.
            get => parentTf is null ? localPosition : parentTf.position + localPosition;
            set => localPosition = parentTf is null ? value : value - parentTf.position;
        }
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
                if ((t = t?.children.FirstOrDefault(c => c.name == part)) is null) return null;
            return t;
        }
        public Transform FindChild(string path) => Find(path);
        /// <summary>
        /// The Space argument is ignored and the move is in world axes; Unity's Space.Self turns
        /// the move by the object's rotation first.
        /// </summary>
        public void Translate(Vector3 by, Space space) { position += by; }
    }

    public class Collider2D : Behaviour { public Vector2 size = new Vector2(1, 1); }
    public class Renderer : Behaviour { }

    /// <summary>A particle effect: it plays for its duration once enabled, then turns its object off
    /// (Unity's stop action Disable), so pooled effects free up.</summary>
    public class ParticleSystem : MonoBehaviour
    {
        public float duration = 0.5f;
        void OnEnable() { Invoke("Stop", duration); }
        void Stop() { gameObject.SetActive(false); }
    }
    public class Animation : Behaviour { public void Play() { } }
    public class TextAsset : Object { public string text; }
    public class Texture2D : Object { }

    public class AudioClip : Object
    {
        public float length;
        /// <summary>A placeholder clip of the given name and length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        float endsAt;
        public AudioClip clip;
        public float volume = 1;
        /// <summary>
        /// Nothing plays by itself when the object wakes, though playOnAwake defaults to true;
        /// Unity starts such a source with a clip on awake.
        /// </summary>
        public bool loop, mute, playOnAwake = true;
        public bool isPlaying => endsAt > Time.time;
        public void Play()
        {
            endsAt = loop ? float.MaxValue : Time.time + (clip ? clip.length : 0);
            if (!mute && clip) Debug.Log("[speaker] " + clip.name + " at volume " + volume.ToString("0.0"));
        }
        public void Stop() { endsAt = 0; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public const float ScreenWidth = 800, ScreenHeight = 480;
        float HalfWidth => orthographicSize * ScreenWidth / ScreenHeight;
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / (2 * HalfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * HalfWidth, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
        /// <summary>
        /// The screen z is ignored and the result lies at the camera's z; Unity's
        /// ScreenToWorldPoint treats z as distance in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / ScreenWidth, s.y / ScreenHeight, 0));
    }

    public static class Physics2D
    {
        public static Collider2D OverlapPoint(Vector2 p) => Engine.Colliders().FirstOrDefault(c =>
            Mathf.Abs(p.x - c.transform.position.x) <= c.size.x / 2 && Mathf.Abs(p.y - c.transform.position.y) <= c.size.y / 2);
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        public static Object Load(string path)
        {
            if (loaded.TryGetValue(path, out var o)) return o;
            string file = new[] { ".xml", ".txt", ".json" }.Select(e => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + e))
                                                      .FirstOrDefault(System.IO.File.Exists);
            // A path with no .xml, .txt or .json file under Resources gives an empty template
            // object named after the path, where Unity's Resources.Load returns null.
            o = file != null ? new TextAsset { name = path, text = System.IO.File.ReadAllText(file) } : new GameObject(path, true);
            return loaded[path] = o;
        }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public struct Touch { public TouchPhase phase; public Vector2 position; }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public static class Input
    {
        internal static bool touched, mouseDown;
        public static Vector3 mousePosition;
        public static int touchCount => touched ? 1 : 0;
        public static Touch GetTouch(int i) => new Touch { phase = TouchPhase.Began, position = mousePosition };
        public static bool GetMouseButton(int button) => mouseDown;
        /// <summary>Host-facing: a finger put down at this screen point during the next frame.</summary>
        public static void Press(float x, float y) { touched = mouseDown = true; mousePosition = new Vector3(x, y, 0); }
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Min(float a, float b) => Math.Min(a, b);
        public static int Max(int a, int b) => Math.Max(a, b);
    }

    public static class Debug
    {
        public static bool isDebugBuild;
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public enum SystemLanguage { English, Korean, Chinese, Japanese, French, German, Spanish, Portuguese }

    public static class Application
    {
        public static SystemLanguage systemLanguage
        {
            get
            {
                var culture = System.Globalization.CultureInfo.CurrentUICulture;
                while (!culture.IsNeutralCulture && culture.Parent != culture) culture = culture.Parent;
                return Enum.TryParse(culture.EnglishName, out SystemLanguage l) ? l : SystemLanguage.English;
            }
        }
    }

    public static class SystemInfo { public static string deviceUniqueIdentifier => Environment.MachineName; }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum Space { World, Self }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
}
