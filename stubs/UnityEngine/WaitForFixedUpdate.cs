// Stand-in for UnityEngine.WaitForFixedUpdate: a coroutine yielding it resumes the next frame.
namespace UnityEngine
{
    /// <summary>
    /// Waits for the next physics step, here the next frame.
    /// </summary>
    public class WaitForFixedUpdate
    {
    }
}
