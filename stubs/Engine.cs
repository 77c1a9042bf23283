// Stand-in for the Unity engine, not the engine itself: the lifecycle, frame loop, objects and
// scenes that the game's scripts rely on, written from their calls. Engine is the stand-in's own
// class, through which the host does the engine's part: it registers the scenes and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new();
        static bool loading;

        /// <summary>The scene builders, by build index.</summary>
        public static List<Action> Scenes = new();

        /// <summary>Turns a built object into an asset: out of the scene, never woken or updated.</summary>
        public static void Prefab(GameObject root)
        {
            foreach (var g in Tree(root))
            {
                g.inScene = false;
                objects.Remove(g);
            }
        }

        /// <summary>One frame of the given step, scaled by Time.timeScale.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.target.live) Send(i.target, i.method);
            }
            var all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var m in all.Where(m => m.live && !m.started).ToList())
            {
                m.started = true;
                Send(m, "Start");
            }
            foreach (var m in all) if (m.live && m.started) Send(m, "Update");
        }

        internal static void Load(int index)
        {
            Unload(false);
            loading = true;
            try { Scenes[index](); }
            finally { loading = false; }
            foreach (var g in objects.Where(g => g.transform.parentField is null).ToList()) Refresh(g);
            Application.isPlaying = true;
        }

        internal static void Unload(bool all)
        {
            foreach (var g in objects.Where(g => g.transform.parentField is null && (all || !g.kept)).ToList()) Destroy(g);
        }

        /// <summary>Wakes, enables and disables the components of an object and its children.</summary>
        internal static void Refresh(GameObject g)
        {
            if (loading) return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
            {
                bool on = g.inScene && g.activeInHierarchy && !m.destroyed;
                if (on && !m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
                on = on && m.enabled && !m.destroyed;
                if (on != m.live)
                {
                    m.live = on;
                    Send(m, on ? "OnEnable" : "OnDisable");
                }
            }
            foreach (var t in g.transform.children.ToList()) Refresh(t.gameObject);
        }

        internal static void Destroy(GameObject g)
        {
            if (g.destroyed) return;
            g.destroyed = true;
            Refresh(g);
            foreach (var x in Tree(g))
            {
                x.destroyed = true;
                objects.Remove(x);
                x.components.ForEach(c => c.destroyed = true);
            }
            g.transform.parentField?.children.Remove(g.transform);
        }

        internal static void Destroy(Component c)
        {
            c.destroyed = true;
            Refresh(c.gameObject);
            c.gameObject.components.Remove(c);
        }

        /// <summary>Copies an object with its children and components; references to its own parts
        /// point at their copies.</summary>
        internal static T Clone<T>(T original, Vector3? position) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var root = Copy(original as GameObject ?? (original as Component).gameObject, null, map);
            root.name += "(Clone)";
            if (position != null) root.transform.position = position.Value;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != null; t = t.BaseType)
                    foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var copy)) f.SetValue(c, copy);
            Refresh(root);
            return (T)map[original];
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name, g.transform.GetType()) { layer = g.layer, activeSelf = g.activeSelf };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.localPosition = g.transform.localPosition;
            if (parent != null) copy.transform.SetParent(parent, false);
            foreach (var c in g.components.Where(c => c is not Transform))
            {
                var k = (Component)c.Copy();
                k.gameObject = copy;
                copy.components.Add(k);
                map[c] = k;
                if (k is MonoBehaviour m) m.awoken = m.started = m.live = false;
                if (k is Animator a) a.bools = new(a.bools);
            }
            foreach (var t in g.transform.children) Copy(t.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>Sets what a scene leaves unset as the serializer would: events made, arrays empty.</summary>
        internal static void Serialize(Component c)
        {
            for (var t = c.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                    if (f.GetValue(c) == null && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                    {
                        if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                        else if (f.FieldType.IsSubclassOf(typeof(Events.UnityEventBase))) f.SetValue(c, Activator.CreateInstance(f.FieldType));
                    }
        }

        static List<GameObject> Tree(GameObject g)
        {
            var list = new List<GameObject> { g };
            foreach (var t in g.transform.children) list.AddRange(Tree(t.gameObject));
            return list;
        }

        /// <summary>Runs a message by name, whatever its access; an exception is logged, as the engine does.</summary>
        static void Send(MonoBehaviour m, string name)
        {
            var key = (m.GetType(), name);
            if (!messages.TryGetValue(key, out var method))
                messages[key] = method = m.GetType().GetMethod(name, Fields, null, Type.EmptyTypes, null);
            try { method?.Invoke(m, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }
}
