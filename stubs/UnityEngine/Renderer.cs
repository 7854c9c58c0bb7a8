// Stand-in for UnityEngine.Renderer: holds the material; nothing is rendered.
namespace UnityEngine
{
    /// <summary>
    /// Draws its object with a material.
    /// </summary>
    public class Renderer : Component
    {
        internal Material sharedMaterial;
        private bool ownMaterial;

        /// <summary>
        /// This renderer's own material: a shared one is copied on first use, as in Unity.
        /// </summary>
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    sharedMaterial = sharedMaterial == null ? new Material(Shader.Find("Standard")) : new Material(sharedMaterial);
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }
    }
}
