// Stand-in for UnityEngine.Mesh: holds the geometry; nothing is rendered.
namespace UnityEngine
{
    /// <summary>
    /// Vertices, triangles and texture coordinates of a shape.
    /// </summary>
    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
        public Vector2[] uv;

        /// <summary>
        /// Nothing is lit here, so there are no normals to work out.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        /// <summary>
        /// Nothing is culled here, so there are no bounds to work out.
        /// </summary>
        public void RecalculateBounds()
        {
        }
    }
}
