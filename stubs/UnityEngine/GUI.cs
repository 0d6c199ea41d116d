// Stand-in for the Unity engine: immediate-mode GUI and gizmos, which draw nothing here (plain, runs without Unity).
namespace UnityEngine
{
    public static class GUI
    {
        public static Color color = Color.white;

        public static void BeginGroup(Rect position)
        {
        }

        public static void EndGroup()
        {
        }

        public static void DrawTexture(Rect position, Texture image)
        {
        }

        public static void Label(Rect position, string text)
        {
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius)
        {
        }
    }
}
