// Stand-in for the Unity engine: the UI components that the scripts use; nothing is drawn.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }

    /// <summary>A click invokes onClick while the button is interactable.</summary>
    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable) onClick.Invoke();
        }
    }

    /// <summary>Its value lies in 0..1, on one of numberOfSteps steps when there are more than one.</summary>
    public class Scrollbar : MonoBehaviour
    {
        public class ScrollEvent : UnityEvent<float> { }
        [SerializeField] float m_Value;
        public int numberOfSteps;
        public ScrollEvent onValueChanged = new ScrollEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float old = m_Value;
                SetValueWithoutNotify(value);
                if (m_Value != old) onValueChanged.Invoke(m_Value);
            }
        }

        public void SetValueWithoutNotify(float input)
        {
            m_Value = System.Math.Clamp(input, 0f, 1f);
            if (numberOfSteps > 1) m_Value = (float)System.Math.Round(m_Value * (numberOfSteps - 1)) / (numberOfSteps - 1);
        }
    }
}
