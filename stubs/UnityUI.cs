// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): images, texts, sliders, drop-downs and
// buttons, whose events the host fires. Not Unity's code; written from the scripts' and host's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T>(T arg);

    public class UnityEvent
    {
        private readonly List<UnityAction> LActions = new List<UnityAction>();
        public void AddListener(UnityAction call) => LActions.Add(call);
        public void Invoke() { foreach (UnityAction a in LActions.ToArray()) a(); }
    }

    public class UnityEvent<T>
    {
        private readonly List<UnityAction<T>> LActions = new List<UnityAction<T>>();
        public void AddListener(UnityAction<T> call) => LActions.Add(call);
        public void Invoke(T arg) { foreach (UnityAction<T> a in LActions.ToArray()) a(arg); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }

    /// <summary>A value from 0 to 1; a change fires onValueChanged.</summary>
    public class Slider : Behaviour
    {
        private float fValue;
        public UnityEvent<float> onValueChanged { get; } = new UnityEvent<float>();

        public float value
        {
            get => fValue;
            set
            {
                float f = Math.Clamp(value, 0f, 1f);
                if (f == fValue) return;
                fValue = f;
                onValueChanged.Invoke(f);
            }
        }
    }

    /// <summary>The index of the chosen option; a change fires onValueChanged.</summary>
    public class Dropdown : Behaviour
    {
        private int iValue;
        public UnityEvent<int> onValueChanged { get; } = new UnityEvent<int>();

        public int value
        {
            get => iValue;
            set
            {
                if (value == iValue) return;
                iValue = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
