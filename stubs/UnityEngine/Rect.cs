// Stand-in for UnityEngine.Rect.
namespace UnityEngine
{
    /// <summary>
    /// A rectangle, here a camera's part of the screen from 0 to 1.
    /// </summary>
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
