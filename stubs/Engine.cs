// Stand-in for the Unity engine's player loop: the host-facing calls that load a scene and run a
// frame (Start, Update, coroutines, Invoke, tweens, trigger messages, deferred Destroy). Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static bool loading;
        internal static int frame;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        const BindingFlags Every = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>Host-facing: a template object kept out of the scene, for Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, true);

        /// <summary>Host-facing: a fresh world with no objects, the clock at 0.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); doomed.Clear(); touching.Clear();
            Time.time = 0; frame = 0;
            Input.touched = Input.mouseDown = false;
            LeanTween.tweens.Clear();
            Resources.loaded.Clear();
            Services.Reset();
        }

        /// <summary>Host-facing: builds scene index with build(), drops the last scene's objects but
        /// those kept by DontDestroyOnLoad, wakes the new ones, then sends OnLevelWasLoaded.</summary>
        public static void LoadScene(int index, Action build)
        {
            // Old objects are only marked destroyed here, with no OnDisable or OnDestroy sent,
            // while Unity sends both to the objects a scene change unloads.
            foreach (var g in Live().Where(g => !g.transform.root.gameObject.keep).ToList()) g.destroyed = true;
            objects.RemoveAll(g => g.destroyed);
            int first = objects.Count;
            loading = true;
            try { build(); } finally { loading = false; }
            foreach (var g in objects.Skip(first).ToList())
                if (g.Alive && g.activeInHierarchy) foreach (var c in g.components.ToList()) if (!c.awoken) Awaken(c);
            foreach (var g in Live().ToList())
                foreach (var c in g.components.ToList()) Call(c, "OnLevelWasLoaded", index);
        }

        /// <summary>Host-facing: runs one frame of the given length.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            foreach (var b in Behaviours().Where(b => !b.started).ToList())
                if (b.Running) { b.started = true; Call(b, "Start"); }
            foreach (var b in Behaviours().Where(b => b.started).ToList())
                if (b.Running) Call(b, "Update");
            foreach (var b in Behaviours().ToList())
            {
                foreach (var r in b.routines.ToList())
                    if (b.routines.Contains(r) && r.frame < frame && Time.time >= r.resumeAt && b) r.Step();
                b.routines.RemoveAll(r => r.done);
                foreach (var inv in b.invokes.Where(i => i.at <= Time.time).ToList())
                {
                    b.invokes.Remove(inv);
                    if (b) Call(b, inv.method);
                }
            }
            LeanTween.Tick(seconds);
            Triggers();
            foreach (var o in doomed.ToList()) Kill(o);
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            Input.touched = Input.mouseDown = false;
        }

        /// <summary>Host-facing: every component of type T on a live, active object.</summary>
        public static IEnumerable<T> All<T>() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>();
        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.Alive);
        static IEnumerable<MonoBehaviour> Behaviours() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken);
        internal static IEnumerable<Collider2D> Colliders() => Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled);

        /// <summary>
        /// Destroying a component only marks it. Destroying an object sends OnDisable to the active
        /// components of it and its children but never OnDestroy, which Unity sends in both cases.
        /// </summary>
        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var t in g.transform.children.ToList()) Kill(t.gameObject);
                if (g.activeInHierarchy) Deactivated(g);
                g.destroyed = true;
            }
            else o.destroyed = true;
        }

        static void Triggers()
        {
            var cols = Colliders().ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    Vector3 d = a.transform.position - b.transform.position;
                    // Pairs overlap as axis-aligned boxes of the given size, centred on the
                    // positions, ignoring scale and rotation, and any two enabled colliders on
                    // different objects qualify; Unity sends trigger messages only for trigger
                    // colliders with a Rigidbody2D involved.
                    if (a.gameObject != b.gameObject && Mathf.Abs(d.x) < (a.size.x + b.size.x) / 2 && Mathf.Abs(d.y) < (a.size.y + b.size.y) / 2)
                        now.Add((a, b));
                }
            foreach (var p in now.Where(p => !touching.Contains(p))) Trigger("OnTriggerEnter2D", p);
            foreach (var p in touching.Where(p => !now.Contains(p)).ToList()) if (p.Item1 && p.Item2) Trigger("OnTriggerExit2D", p);
            touching.Clear();
            touching.UnionWith(now);
        }
        static void Trigger(string message, (Collider2D a, Collider2D b) p)
        {
            foreach (var c in p.a.gameObject.components.ToList()) if (p.a && p.b) Call(c, message, p.b);
            foreach (var c in p.b.gameObject.components.ToList()) if (p.a && p.b) Call(c, message, p.a);
        }

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Call(c, "Awake");
            if (c is Behaviour b && b.enabled && c) Call(c, "OnEnable");
        }
        internal static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy || !g.Alive) return;
            foreach (var c in g.components.ToList())
                if (!c.awoken) Awaken(c);
                else if (c is Behaviour b && b.enabled) Call(c, "OnEnable");
            foreach (var t in g.transform.children.ToList()) Activate(t.gameObject);
        }
        internal static List<GameObject> ActiveSet(GameObject g)
        {
            var list = new List<GameObject>();
            if (g.activeInHierarchy) { list.Add(g); foreach (var t in g.transform.children) list.AddRange(ActiveSet(t.gameObject)); }
            return list;
        }
        internal static void Deactivated(GameObject g)
        {
            foreach (var c in g.components.ToList())
            {
                if (c is MonoBehaviour m) m.routines.Clear();
                if (c.awoken && c is Behaviour b && b.enabled) Call(c, "OnDisable");
            }
        }

        static void Call(Component c, string method, object arg = null)
        {
            var m = Method(c.GetType(), method, arg);
            if (m != null && (arg != null || m.GetParameters().Length == 0)) Guard(() => m.Invoke(c, arg == null ? null : new[] { arg }));
        }

        /// <summary>A script's exception is logged and the frame goes on, as in Unity (host-facing too).</summary>
        public static bool Guard(Action action)
        {
            try { action(); return true; }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException t ? t.InnerException : e);
                return false;
            }
        }

        /// <summary>The most derived method of that name, private ones too, taking no argument or one
        /// that fits arg.</summary>
        internal static MethodInfo Method(Type type, string name, object arg)
        {
            var key = (type, name, arg?.GetType());
            if (methods.TryGetValue(key, out var found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(Every).Where(m => m.Name == name).OrderByDescending(m => m.GetParameters().Length)
                         .FirstOrDefault(m => m.GetParameters() is var ps && (ps.Length == 0 || ps.Length == 1 && (arg == null || ps[0].ParameterType.IsInstanceOfType(arg))));
            return methods[key] = found;
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name) { tag = source.tag };
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.SetActiveRaw(source.activeSelf);
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localScale = source.transform.localScale;
            clone.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent is not null) { clone.transform.parent = parent; clone.transform.localPosition = source.transform.localPosition; }
            foreach (var c in source.components.Where(c => !(c is Transform))) map[c] = clone.AddRaw(c.GetType());
            foreach (var t in source.transform.children) Clone(t.gameObject, clone.transform, map);
            return clone;
        }
        internal static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Transform) return;
            for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(Every))
                {
                    // Every field is copied, private and unserialized ones too, and lists or
                    // arrays stay shared with the source; Unity's Instantiate copies serialized
                    // fields only and gives the clone its own collections.
                    object v = f.GetValue(from);
                    if (v is Object o && map.TryGetValue(o, out var mine)) v = mine;
                    f.SetValue(to, v);
                }
        }
    }
}
