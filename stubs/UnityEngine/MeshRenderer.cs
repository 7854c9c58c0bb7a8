// Stand-in for UnityEngine.MeshRenderer.
namespace UnityEngine
{
    /// <summary>
    /// Draws the mesh of its object.
    /// </summary>
    public class MeshRenderer : Renderer
    {
    }
}
