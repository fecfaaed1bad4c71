// Plain stand-in for the Unity engine: UI controls, events and pointer handlers.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> _calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { _calls.Add(call); }
        public void Invoke()
        {
            foreach (var call in _calls.ToArray())
                call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> _calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { _calls.Add(call); }
        public void Invoke(T0 arg0)
        {
            foreach (var call in _calls.ToArray())
                call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Color color;
    }

    public class Button : Behaviour
    {
        public UnityEvent onClick = new UnityEvent();
        public bool interactable = true;
    }

    public class ToggleGroup : Behaviour
    {
        internal readonly List<Toggle> Toggles = new List<Toggle>();
    }

    public class Toggle : Behaviour
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        private ToggleGroup _group;
        private bool _isOn;

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                _group = value;
                // Unlike Unity, the toggle is not taken out of its old group, and setting a null
                // group throws here.
                value.Toggles.Add(this);
            }
        }

        // Turning one on turns the others of its group off first.
        public bool isOn
        {
            get { return _isOn; }
            set
            {
                // Switching off is always allowed here. Unity keeps the last toggle of an active
                // group on unless that group allows switching off.
                if (value == _isOn)
                    return;
                if (value && _group != null)
                    foreach (var other in _group.Toggles)
                        if (other != this)
                            other.isOn = false;
                _isOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
