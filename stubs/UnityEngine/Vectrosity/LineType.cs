// Stand-in for Vectrosity's LineType.
namespace Vectrosity
{
    /// <summary>
    /// Whether the points make one joined line or separate segments.
    /// </summary>
    public enum LineType
    {
        Continuous
    }
}
