// Stand-in for Vectrosity's VectorPoints: only the type, which no script makes.
namespace Vectrosity
{
    /// <summary>
    /// A set of points drawn as dots.
    /// </summary>
    public class VectorPoints
    {
    }
}
