// Stand-in for Unity's UI system (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): texts,
// buttons with their click events, input fields and a horizontal scroll rect. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Only the namespace is imported; nothing of it is called.</summary>
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = string.Empty;
        public Color color = Color.white;
        public int fontSize = 14;

        /// <summary>The size Unity's best fit would choose: here, the font size.</summary>
        public TextGenerator cachedTextGenerator { get { return new TextGenerator(fontSize); } }

        /// <summary>Nothing fades: the text is drawn or not by its object's state alone.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = string.Empty;
    }

    /// <summary>Moves its content across the content's width less its own.</summary>
    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        public bool horizontal = true;

        float Range { get { return content.rect.width - ((RectTransform)transform).rect.width; } }

        public float horizontalNormalizedPosition
        {
            get { return Range > 0 ? -content.localPosition.x / Range : 0; }
            set { content.localPosition.x = -value * Range; }
        }
    }
}
