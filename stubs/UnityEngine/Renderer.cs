// Stand-in for the Unity engine: Renderer and SpriteRenderer, which keep their sprite and colour and draw nothing
// (plain, runs without Unity).
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField]
        private Material m_Material;
        // Set once this renderer has its own copy of the material, as Unity makes on first use.
        [System.NonSerialized]
        private bool ownMaterial;

        public int sortingOrder { set { } }
        public string sortingLayerName { set { } }

        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    m_Material = m_Material != null ? new Material(m_Material) : new Material();
                    ownMaterial = true;
                }
                return m_Material;
            }
        }

        // A unit square at the transform's position, scaled by the transform and its parents.
        public Bounds bounds
        {
            get
            {
                Vector3 scale = Vector3.one;
                for (Transform t = transform; t != null; t = t.parent)
                {
                    scale = Vector3.Scale(scale, t.localScale);
                }
                return new Bounds(transform.position, new Vector3(Mathf.Abs(scale.x), Mathf.Abs(scale.y), 0f));
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }
}
