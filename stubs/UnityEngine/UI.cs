// Stand-in for the Unity engine: the UI components (UnityEngine.UI), which keep their state and draw
// nothing (plain, runs without Unity).
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        [SerializeField]
        private Color m_Color = Color.white;

        public Color color { get { return m_Color; } set { m_Color = value; } }

        // A UI object's transform is a RectTransform: one is given if the object has a plain one.
        public RectTransform rectTransform
        {
            get
            {
                RectTransform rect = transform as RectTransform;
                return rect != null ? rect : gameObject.AddComponent<RectTransform>();
            }
        }

        // The fade is instant: the colour takes the alpha at once.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            m_Color.a = alpha;
        }
    }

    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField]
        private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private float m_FillAmount = 1f;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }

    public class Selectable : MonoBehaviour
    {
        [SerializeField]
        private bool m_Interactable = true;
        [SerializeField]
        private Image m_Image;

        // The target graphic: the Image set, else the one on the same object.
        public Image image
        {
            get { return m_Image != null ? m_Image : (m_Image = GetComponent<Image>()); }
        }

        public bool IsInteractable()
        {
            return m_Interactable;
        }
    }

    public class Button : Selectable
    {
        [System.Serializable]
        public class ButtonClickedEvent : UnityEvent
        {
        }

        private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return m_OnClick; } }

        // A click selects the button and, when it is active and interactable, calls onClick.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (!enabled || !gameObject.activeInHierarchy || !IsInteractable())
            {
                return;
            }
            if (EventSystem.current != null)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            m_OnClick.Invoke();
        }
    }

    public class Toggle : Selectable
    {
        [SerializeField]
        private bool m_IsOn;

        public bool isOn { get { return m_IsOn; } set { m_IsOn = value; } }
    }
}
