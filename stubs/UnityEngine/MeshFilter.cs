// Stand-in for UnityEngine.MeshFilter.
namespace UnityEngine
{
    /// <summary>
    /// Holds the mesh of its object.
    /// </summary>
    public class MeshFilter : Component
    {
        private Mesh ownMesh;

        public Mesh mesh
        {
            get { return ownMesh ?? (ownMesh = new Mesh()); }
            set { ownMesh = value; }
        }
    }
}
