// Stand-in for the Unity engine: the UI event system, which the host's presses go through
// (plain, runs without Unity).
namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        private static EventSystem active;
        [System.NonSerialized]
        private GameObject selected;

        // The scene's event system: the one that last awoke or was enabled, else any live one.
        public static EventSystem current
        {
            get
            {
                if (active == null || !active.enabled || !active.gameObject.activeInHierarchy)
                {
                    active = FindObjectOfType<EventSystem>();
                }
                return active;
            }
        }

        public GameObject currentSelectedGameObject { get { return selected; } }

        void Awake()
        {
            active = this;
        }

        void OnEnable()
        {
            active = this;
        }

        public void SetSelectedGameObject(GameObject selected)
        {
            this.selected = selected;
        }

        // The host's touches are never over a UI object: its presses go to the buttons themselves.
        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }

    // A pointer event, as the host's press of a UI object sends it.
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem)
        {
        }
    }
}
