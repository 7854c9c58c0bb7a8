// Stand-in for UnityEngine.Shader: only its name.
namespace UnityEngine
{
    /// <summary>
    /// A shader, known by name.
    /// </summary>
    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }
}
