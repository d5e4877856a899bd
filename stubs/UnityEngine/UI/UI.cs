// Stand-in for the Unity engine's UI (uGUI, UnityEngine.UI): nothing is drawn; Text, Image, InputField, Button
// keep their values and run their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (Action a in listeners.ToArray()) Engine.Guard(a); }
    }

    public class UnityEvent<T>
    {
        readonly List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) => listeners.Add(call);
        public void Invoke(T arg) { foreach (Action<T> a in listeners.ToArray()) Engine.Guard(() => a(arg)); }
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public static class RectTransformUtility
    {
        /// <summary>A screen point in the rectangle's local space (screen units).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores the camera and the rectangle's rotation and scale and always returns true;
            // Unity projects through the camera and returns false when the point misses the
            // rectangle's plane.
            localPoint = screenPoint - new Vector2(Screen.width / 2f, Screen.height / 2f) - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public class InputField : Behaviour
    {
        public class SubmitEvent : UnityEvent<string> { }
        public string text = "";
        internal SubmitEvent onEndEdit { get; } = new SubmitEvent();
    }
}
