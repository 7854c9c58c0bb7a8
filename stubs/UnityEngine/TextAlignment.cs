// Stand-in for UnityEngine.TextAlignment.
namespace UnityEngine
{
    /// <summary>
    /// How lines of a text line up.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center
    }
}
