// Stand-in for UnityEngine.BoxCollider: only whether it takes clicks.
namespace UnityEngine
{
    /// <summary>
    /// The part of an object that takes clicks while enabled.
    /// </summary>
    public class BoxCollider : Behaviour
    {
    }
}
