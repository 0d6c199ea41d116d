// Stand-in for the Unity engine: the asset types, empty placeholders since nothing is drawn or
// played (plain, runs without Unity).
namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
        }
    }

    public class AudioClip : Object
    {
    }
}
