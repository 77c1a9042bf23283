// Stand-in for the Unity engine, not the engine itself: scenes, UI, events, audio mixer and text,
// with only the members that the game's scripts, the example host and the tests call.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// LoadScene builds the new scene at once, where Unity finishes loading in the next frame.
    /// </summary>
    public static class SceneManager
    {
        /// <summary>Unloads every object not kept by DontDestroyOnLoad and builds the scene registered in Engine.Scenes.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.Load(sceneBuildIndex);
    }
}

namespace UnityEngine.Events
{
    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<Action> calls = new();
        public void AddListener(Action call) => calls.Add(call);
        public void Invoke()
        {
            foreach (var call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<Action<T0>> calls = new();
        public void AddListener(Action<T0> call) => calls.Add(call);
        public void RemoveListener(Action<T0> call) => calls.Remove(call);
        public void Invoke(T0 arg0)
        {
            foreach (var call in calls.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public Vector2 delta; }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    public class Image : Behaviour
    {
        float fill = 1;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour, IPointerClickHandler
    {
        public bool interactable = true;
        public UnityEvent onClick = new();
        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked here, where Unity also requires the button to be active
            // and enabled.
            if (interactable) onClick.Invoke();
        }
    }

    public class Slider : Behaviour
    {
        float current;
        public UnityEvent<float> onValueChanged = new();
        public float value
        {
            get => current;
            set
            {
                value = Mathf.Clamp01(value);
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new();
        /// <summary>
        /// Accepts any name and returns true, where Unity returns false for a name the mixer does
        /// not expose; GetFloat then finds only names set here.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object { public AudioMixer audioMixer { get; } = new(); }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
        public float alpha = 1;
    }
}
