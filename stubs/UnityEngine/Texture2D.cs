// Stand-in for UnityEngine.Texture2D: pixels kept in memory.
namespace UnityEngine
{
    /// <summary>
    /// A picture of width by height pixels.
    /// </summary>
    public class Texture2D : Object
    {
        private int width;
        private Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        /// <summary>
        /// There is no graphics card to send the pixels to; they are kept as they are.
        /// </summary>
        public void Apply()
        {
        }
    }
}
