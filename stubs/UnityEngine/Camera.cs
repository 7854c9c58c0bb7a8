// Stand-in for UnityEngine.Camera: only the view settings; nothing is rendered.
namespace UnityEngine
{
    /// <summary>
    /// A camera of the scene.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>
        /// Width over height of the camera's part of the screen.
        /// </summary>
        public float aspect
        {
            get { return Screen.width * rect.width / (Screen.height * rect.height); }
        }
    }
}
