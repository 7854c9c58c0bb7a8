// Stand-in for UnityEngine.Application: Quit only sets a flag that the host's loop reads.
namespace UnityEngine
{
    /// <summary>
    /// The running application.
    /// </summary>
    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host stops running frames when it is set.
        /// </summary>
        public static bool quitRequested;

        public static void Quit()
        {
            quitRequested = true;
        }
    }
}
