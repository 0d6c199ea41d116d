// Stand-in for the Unity engine: Camera, an orthographic 2D view that draws nothing (plain, runs without Unity).
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField]
        private float m_OrthographicSize = 5f;
        [SerializeField]
        private Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera camera in FindObjectsOfType<Camera>())
                {
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.gameObject.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        // The viewport, as fractions of the screen.
        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Pixels (bottom-left origin, within the camera's viewport) to world, for the orthographic view.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float viewX = (position.x - m_Rect.x * Screen.width) / (m_Rect.width * Screen.width);
            float viewY = (position.y - m_Rect.y * Screen.height) / (m_Rect.height * Screen.height);
            Vector3 eye = transform.position;
            return new Vector3(
                eye.x + (viewX * 2f - 1f) * m_OrthographicSize * aspect,
                eye.y + (viewY * 2f - 1f) * m_OrthographicSize,
                eye.z + position.z);
        }
    }
}
