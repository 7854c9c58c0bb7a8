// Stand-in for Vectrosity's VectorLine: the line's points go into a mesh; nothing is rendered.
using UnityEngine;

namespace Vectrosity
{
    /// <summary>
    /// A line through points, drawn by a GameObject of its own.
    /// </summary>
    public class VectorLine
    {
        public GameObject vectorObject;
        public Vector3[] points3;
        public float lineWidth;

        public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType)
        {
            vectorObject = new GameObject(name);
            vectorObject.AddComponent<MeshFilter>();
            vectorObject.AddComponent<MeshRenderer>().sharedMaterial = material;
            points3 = points;
            lineWidth = width;
        }

        public bool active
        {
            get { return vectorObject.activeSelf; }
            set { vectorObject.SetActive(value); }
        }

        /// <summary>
        /// Puts the points into the line's mesh.
        /// </summary>
        public void Draw3D()
        {
            vectorObject.GetComponent<MeshFilter>().mesh.vertices = (Vector3[])points3.Clone();
        }

        /// <summary>
        /// Draws the line again every frame from now on.
        /// </summary>
        public void Draw3DAuto()
        {
            vectorObject.AddComponent<AutoDraw>().line = this;
        }

        /// <summary>
        /// Redraws a line every frame.
        /// </summary>
        private class AutoDraw : MonoBehaviour
        {
            public VectorLine line;

            void LateUpdate()
            {
                line.Draw3D();
            }
        }
    }
}
