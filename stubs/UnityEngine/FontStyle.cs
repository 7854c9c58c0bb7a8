// Stand-in for UnityEngine.FontStyle.
namespace UnityEngine
{
    /// <summary>
    /// Style of a font.
    /// </summary>
    public enum FontStyle
    {
        Normal,
        Bold
    }
}
