// Stand-in for Unity UI (UnityEngine.UI) and UnityEvents: widgets keep their state, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Widgets only hold state. Unlike Unity, events have no RemoveListener, and Slider has no
    /// minValue or maxValue, so its range is always 0 to 1.
    /// </summary>
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }

    public class UnityEvent : UnityEventBase
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => _calls.Add(call);

        public void Invoke()
        {
            foreach (var call in _calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => _calls.Add(call);

        public void Invoke(T0 arg)
        {
            foreach (var call in _calls.ToArray()) call(arg);
        }
    }
}

namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] private float m_Alpha = 1;
        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private bool m_BlocksRaycasts = true;

        public float alpha
        {
            get => m_Alpha;
            set => m_Alpha = Mathf.Clamp01(value);
        }

        public bool interactable
        {
            get => m_Interactable;
            set => m_Interactable = value;
        }

        public bool blocksRaycasts
        {
            get => m_BlocksRaycasts;
            set => m_BlocksRaycasts = value;
        }
    }

    /// <summary>Placeholder art: a name, no pixels.</summary>
    public class Sprite : Object
    {
    }

    /// <summary>Placeholder sound: a name and a length, no samples.</summary>
    public class AudioClip : Object
    {
        public float length { get; set; } = 1;
    }

    /// <summary>No renderer: Emit only logs the particles.</summary>
    public sealed class ParticleSystem : Component
    {
        public void Emit(int count) => Debug.Log($"{name} emits {count} particles");
    }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public Color color
        {
            get => m_Color;
            set => m_Color = value;
        }
    }

    public class Text : Graphic
    {
        [SerializeField] private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field, so any value stays as set, where Unity's fillAmount setter clamps it to 0
        /// to 1.
        /// </summary>
        public float fillAmount = 1;
        public bool fillClockwise = true;
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>Why a press cannot land now, or null when it can.</summary>
        public string Blocked()
        {
            if (!gameObject.activeInHierarchy) return "not active";
            if (!interactable) return "not interactable";
            for (Transform t = transform; t != null; t = t.parent)
            {
                var group = t.gameObject.GetComponent<CanvasGroup>();
                if (group != null && (!group.interactable || !group.blocksRaycasts)) return "blocked by " + t.gameObject.name;
            }
            return null;
        }

        /// <summary>A press as the player makes it: it lands only when Blocked() is null.</summary>
        public string Press()
        {
            string why = Blocked();
            if (why == null) onClick.Invoke();
            return why;
        }
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        /// <summary>
        /// A plain field that moves no content, unlike Unity's ScrollRect property.
        /// </summary>
        public float verticalNormalizedPosition = 1;
    }
}
