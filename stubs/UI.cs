// Stand-in for UnityEngine.UI and UnityEngine.Events: graphics with a colour, images, texts, buttons,
// toggles in groups, sliders and their events. Nothing is drawn; the host reads them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> calls = new List<Action>();

        public void AddListener(Action call) => calls.Add(call);

        public void Invoke()
        {
            foreach (Action call in calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T>
    {
        List<Action<T>> calls = new List<Action<T>>();

        public void AddListener(Action<T> call) => calls.Add(call);

        public void Invoke(T value)
        {
            foreach (Action<T> call in calls.ToArray())
                call(value);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public bool IsActive() => enabled && gameObject.activeInHierarchy;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        ToggleGroup toggleGroup;
        bool on;

        public ToggleGroup group
        {
            get => toggleGroup;
            set
            {
                toggleGroup?.toggles.Remove(this);
                // Joining a group while already on leaves the group's other toggles on here,
                // unlike Unity, which switches them off.
                toggleGroup = value;
                value?.toggles.Add(this);
            }
        }

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value)
                    return;
                on = value;
                if (value && toggleGroup != null)
                {
                    foreach (Toggle other in toggleGroup.toggles.Where(t => t != this).ToArray())
                        other.isOn = false;
                }
                onValueChanged.Invoke(value);
            }
        }
    }

    public class ToggleGroup : Behaviour
    {
        internal List<Toggle> toggles = new List<Toggle>();

        public IEnumerable<Toggle> ActiveToggles() => toggles.Where(t => t.isOn);
    }

    public class Slider : Selectable
    {
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
        float current;

        public float value
        {
            get => current;
            set
            {
                // The value is always clamped to 0..1 here, because this stub has no minValue,
                // maxValue or wholeNumbers, unlike Unity's Slider.
                value = Mathf.Clamp01(value);
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
