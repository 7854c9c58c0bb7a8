// Stand-in for UnityEngine.Material.
namespace UnityEngine
{
    /// <summary>
    /// Colour, shader and texture of a surface.
    /// </summary>
    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture2D mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            color = source.color;
            shader = source.shader;
            mainTexture = source.mainTexture;
        }
    }
}
