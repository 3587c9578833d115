// Stand-in for the Unity engine's UnityEngine.UI widgets: not the real engine.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        [SerializeField] private bool m_IsOn;
        private ToggleGroup _group;
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        /// <summary>Raises onValueChanged when it changes; on, it turns the others of its group off</summary>
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                // Turning a toggle off always works in this stub, unlike Unity, which keeps the
                // last toggle of a group on unless allowSwitchOff is set.
                if (m_IsOn == value) return;
                m_IsOn = value;
                if (value && _group) _group.NotifyToggleOn(this);
                onValueChanged.Invoke(value);
            }
        }

        public ToggleGroup group
        {
            get { return _group; }
            set
            {
                if (_group) _group.toggles.Remove(this);
                _group = value;
                if (_group) _group.toggles.Add(this);
            }
        }

        /// <summary>
        /// This stub ignores eventData and toggles on any button, unlike Unity, which toggles only
        /// on a left-button click.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && gameObject.activeInHierarchy) isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly List<Toggle> toggles = new List<Toggle>();

        internal void NotifyToggleOn(Toggle toggle)
        {
            toggles.Where(x => x && x != toggle).ToList().ForEach(x => x.isOn = false);
        }

        public bool AnyTogglesOn()
        {
            return ActiveToggles().Any();
        }

        public IEnumerable<Toggle> ActiveToggles()
        {
            return toggles.Where(x => x && x.isOn);
        }
    }

    public class Slider : Selectable
    {
        [SerializeField] private float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Raises onValueChanged when it changes</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                // This stub stores any value, unlike Unity, which clamps it to minValue..maxValue
                // (0 to 1 by default).
                if (m_Value == value) return;
                m_Value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
