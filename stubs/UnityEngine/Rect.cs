// Stand-in for the Unity engine: Rect and Bounds (plain, runs without Unity).
namespace UnityEngine
{
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Bounds
    {
        public Vector3 size;

        public Bounds(Vector3 center, Vector3 size)
        {
            this.size = size;
        }
    }
}
