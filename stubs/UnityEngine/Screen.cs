// Stand-in for UnityEngine.Screen: the host's fixed screen size in pixels.
namespace UnityEngine
{
    /// <summary>
    /// Size of the screen in pixels.
    /// </summary>
    public static class Screen
    {
        public static int width = 1600;
        public static int height = 1000;
    }
}
