// Stand-in for the Unity engine, not the engine itself: objects, components and transforms, with
// only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute { }
    public class DisallowMultipleComponent : Attribute { }
    public class TextArea : Attribute { }
    public class Header : Attribute { public Header(string header) { } }
    public class Tooltip : Attribute { public Tooltip(string tooltip) { } }
    public class CreateAssetMenu : Attribute
    {
        public string fileName, menuName;
        public int order;
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a is null || a.destroyed ? null : a, b is null || b.destroyed ? null : b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null);
        /// <summary>
        /// The rotation argument is ignored here, where Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, position);
        /// <summary>
        /// Takes only a GameObject: a component throws an invalid cast here, where Unity keeps the
        /// component's object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
        /// <summary>
        /// Destruction happens at once, so the object compares equal to null on the very next line,
        /// where Unity waits until the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) Engine.Destroy(g);
            else Engine.Destroy((Component)obj);
        }

        /// <summary>The components of type T on active objects, enabled where they can be disabled.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).Where(c => c is not Behaviour b || b.enabled).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool kept, inScene = true;
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parentField is null || transform.parentField.gameObject.activeInHierarchy);

        /// <summary>Built in the scene being loaded, or at run time; RectTransform among the types makes a UI object.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Engine.objects.Add(this);
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = Attach((Component)Activator.CreateInstance(type));
            Engine.Serialize(c);
            Engine.Refresh(this);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Refresh(this);
        }

        /// <summary>An active object by name, or by a path such as Slot2/Card(Clone).</summary>
        public static GameObject Find(string name)
        {
            var parts = name.Split('/');
            foreach (var g in Engine.objects.Where(g => g.activeInHierarchy && g.name == parts[0]))
            {
                var t = g.transform;
                foreach (var part in parts.Skip(1)) t = t?.children.FirstOrDefault(c => c.name == part && c.gameObject.activeSelf);
                if (t is not null) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool TryGetComponent<T>(out T component) => gameObject.TryGetComponent(out component);
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t is not null; t = t.parentField)
                if (t.TryGetComponent<T>(out var c)) return c;
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                on = value;
                Engine.Refresh(gameObject);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new();
        public Vector3 localPosition;
        public Transform parent => parentField;
        public Vector3 position
        {
            // A parent adds only its offset, with no rotation or scale, both of which Unity would
            // apply.
            get => parentField is null ? localPosition : parentField.position + localPosition;
            set => localPosition = parentField is null ? value : value - parentField.position;
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            var world = position;
            parentField?.children.Remove(this);
            parentField = parent;
            parent?.children.Add(this);
            if (worldPositionStays) position = world;
        }
    }

    public class RectTransform : Transform
    {
        /// <summary>
        /// Equals the local x and y, which matches Unity only when the anchor point sits on the
        /// parent's pivot; there are no anchors here.
        /// </summary>
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }

    public class ScriptableObject : Object
    {
        /// <summary>
        /// Built with new and sent no Awake or OnEnable, which Unity calls on a new
        /// ScriptableObject.
        /// </summary>
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    /// <summary>A blank placeholder: there is no picture.</summary>
    public class Sprite : Object { }
    /// <summary>A blank placeholder: there is no sound.</summary>
    public class AudioClip : Object { }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    /// <summary>No sound device: playing means started and not paused.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        /// <summary>The stand-in's own: the bools set so far.</summary>
        public Dictionary<string, bool> bools = new();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
    }

    public class Canvas : Behaviour { public float scaleFactor = 1; }
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
