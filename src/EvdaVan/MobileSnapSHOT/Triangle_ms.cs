/*
 * Builds a flat, outlined triangle mesh on its own GameObject and keeps it in sync with a size,
 * line width and position. It is two triangles in the XZ plane: an outer one at full size and an
 * inner one made smaller by the line width, each indexed in both windings so it shows from either
 * side. Setters only record values and set flags; nothing moves on screen until updateDisplay
 * runs. updateDisplay recomputes vertices only when size or width actually changed.
 */
using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    public class Triangle_ms
    {


        private string name;

        private float size = 1f;
        private float lineWidth = 0.1f;

        private Vector3 pos = Vector3.zero;


        private Color32 fillColor;
        private Color32 borderColor;


        private GameObject triangleGo;
        /// <summary>
        /// Replaced by a six-vertex array in initializeUvAndTriangles before the mesh is first
        /// filled.
        /// </summary>
        private Vector3[] meshVertices = new Vector3[11];
        private Vector2[] meshUv;
        private int[] meshTriangles;



        /// <summary>
        /// Set only when size or line width changes, so a plain move never rebuilds vertices.
        /// </summary>
        private bool meshNeedRegenerated;

        public bool shown;
        /// <summary>
        /// Set by each setter and cleared by updateDisplay once the new state is applied.
        /// </summary>
        private bool redraw;



        public Triangle_ms(string name, Color32 fillColor, Color32 borderColor)
        {
            this.name = name;
            this.fillColor = fillColor;
            this.borderColor = borderColor;

            shown = false;

            createTriangleGo();

        }



        private void createTriangleGo()
        {

            triangleGo = new GameObject();
            triangleGo.name = name;
            triangleGo.transform.position = Vector3.zero;

            triangleGo.AddComponent<MeshFilter>();
            triangleGo.AddComponent<MeshRenderer>();
            triangleGo.setColors(fillColor, borderColor);


            initializeUvAndTriangles();

            Mesh mesh = triangleGo.GetComponent<MeshFilter>().mesh;

            mesh.vertices = meshVertices;
            mesh.triangles = meshTriangles;
            mesh.uv = meshUv;


            // Starts hidden; it appears only after shown is set and a setter triggers a redraw.
            triangleGo.SetActive(false);
        }

        /// <summary>
        /// Example: size 1 gives (0,0,1.41), (2,0,-1.41) and (-2,0,-1.41); y is never written, so
        /// it keeps its current value, zero in a new array.
        /// </summary>
        private void getVerticesOfTriangle(float size, ref Vector3 pos1, ref Vector3 pos2, ref Vector3 pos3)
        {


            pos1.x = Vector3.zero.x;
            pos1.z = Vector3.zero.z + size * 1.41f;

            pos2.x = Vector3.zero.x + size * 2f;
            pos2.z = Vector3.zero.z - size * 1.41f;

            pos3.x = Vector3.zero.x - size * 2f;
            pos3.z = Vector3.zero.z - size * 1.41f;
        }

        private void initializeUvAndTriangles()
        {

            meshVertices = new Vector3[6];
            meshUv = new Vector2[6];
            meshTriangles = new int[4];

            getVerticesOfTriangle(size, ref meshVertices[0], ref meshVertices[1], ref meshVertices[2]);

            // The inner triangle uses size minus line width, so with size 1 and width 0.1 its apex
            // sits at z=1.269 and the outer rim shows as the border.
            getVerticesOfTriangle(size - lineWidth, ref meshVertices[3], ref meshVertices[4], ref meshVertices[5]);

            // The three outer vertices share one UV and the three inner vertices another, so each
            // triangle takes a single colour from the texture.
            meshUv = new Vector2[] { // all inner white triangle pixels
                            new Vector2 (0.0f, 0.75f),
				new Vector2 (0.0f, 0.75f),
				new Vector2 (0.0f, 0.75f),

				new Vector2 (0.0f, 0.00f),
				new Vector2 (0.0f, 0.00f),
				new Vector2 (0.0f, 0.00f)
			};

            // Each triangle is listed in both windings, so it is visible from above and below.
            meshTriangles = new int[] {
                                0,1,2,
				2,1,0,
			
				3,4,5,
                                 5,4,3
				
			};
        }



        public void attachTo(Transform parent)
        {
            triangleGo.transform.parent = parent;
        }

        private void updateMeshVertices(Mesh mesh)
        {
            getVerticesOfTriangle(size, ref meshVertices[0], ref meshVertices[1], ref meshVertices[2]);

            getVerticesOfTriangle(size - lineWidth, ref meshVertices[3], ref meshVertices[4], ref meshVertices[5]);


            mesh.vertices = meshVertices;
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        private void updateMesh()
        {
            if (!meshNeedRegenerated)
            {
                return;
            }

            Mesh mesh = triangleGo.GetComponent<MeshFilter>().mesh;

            if (mesh == null)
            {
                return;
            }

            updateMeshVertices(mesh);

            meshNeedRegenerated = false;
        }

        public void hideDisplay()
        {
            if (triangleGo.activeInHierarchy)
            {
                triangleGo.SetActive(false);
            }
        }

        public void updateDisplay()
        {
            if (!shown)
            {
                if (triangleGo.activeInHierarchy)
                {
                    triangleGo.SetActive(false);
                }
                return;
            }

            if (redraw)
            {
                // Deactivating before moving and reactivating after applies the new position and
                // mesh together.
                triangleGo.SetActive(false);

                triangleGo.transform.position = pos;

                if (meshNeedRegenerated)
                {
                    updateMesh();
                }

                triangleGo.SetActive(true);

                redraw = false;
            }
        }




        /// <summary>
        /// Always marks a redraw, but flags a mesh rebuild only if a value differs from the stored
        /// one.
        /// </summary>
        public void SetSizeAndWdith(float size, float lineWidth)
        {
            if (this.lineWidth != lineWidth || this.size != size)
            {
                meshNeedRegenerated = true;
            }

            this.size = size;
            this.lineWidth = lineWidth;

            redraw = true;
        }

        public void SetPosition(Vector3 pos)
        {
            this.pos = pos;
            redraw = true;
        }

    }
}
