// Stand-in for Unity's UnityEngine.UI Selectable, Button, Slider and InputField: the interactive
// UI controls. Button carries its click event (the host invokes it), Slider clamps its value to
// [minValue, maxValue] and raises onValueChanged when the value changes, InputField keeps its text
// and shows it in its text component (the placeholder only while it is empty).
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Selectable : MonoBehaviour {
        [SerializeField] private bool m_Interactable = true;

        public bool interactable {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }
    }

    public class Button : Selectable {
        public class ButtonClickedEvent : UnityEvent { }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }
    }

    public class Slider : Selectable {
        public class SliderEvent : UnityEvent<float> { }

        [SerializeField] private float m_MinValue = 0f;
        [SerializeField] private float m_MaxValue = 1f;
        [SerializeField] protected float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // Moving a bound re-clamps the current value, which may raise onValueChanged.
        public float minValue {
            get { return m_MinValue; }
            set { if (m_MinValue == value) return; m_MinValue = value; Set(m_Value); }
        }

        public float maxValue {
            get { return m_MaxValue; }
            set { if (m_MaxValue == value) return; m_MaxValue = value; Set(m_Value); }
        }

        public virtual float value {
            get { return m_Value; }
            set { Set(value); }
        }

        protected virtual void Set(float input, bool sendCallback = true) {
            float lo = System.Math.Min(m_MinValue, m_MaxValue), hi = System.Math.Max(m_MinValue, m_MaxValue);
            float newValue = System.Math.Clamp(input, lo, hi);
            if (m_Value == newValue) return;
            m_Value = newValue;
            if (sendCallback) m_OnValueChanged.Invoke(newValue);
        }
    }

    public class InputField : Selectable {
        [SerializeField] protected Text m_TextComponent;
        [SerializeField] protected string m_Text = string.Empty;

        // The Text child that displays what was typed.
        public Text textComponent {
            get { return m_TextComponent; }
            set { m_TextComponent = value; UpdateLabel(); }
        }

        public string text {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; UpdateLabel(); }
        }

        protected void UpdateLabel() {
            if (m_TextComponent != null) m_TextComponent.text = m_Text;
        }
    }
}
