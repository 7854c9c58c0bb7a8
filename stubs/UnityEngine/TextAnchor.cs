// Stand-in for UnityEngine.TextAnchor.
namespace UnityEngine
{
    /// <summary>
    /// Which point of a text sits at its position.
    /// </summary>
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter
    }
}
