// Stand-in for UnityEngine.Font.
namespace UnityEngine
{
    /// <summary>
    /// A font and the material that draws its text.
    /// </summary>
    public class Font : Object
    {
        public Material material = new Material(Shader.Find("GUI/Text Shader"));
    }
}
