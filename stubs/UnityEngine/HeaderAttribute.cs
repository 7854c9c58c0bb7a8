// Stand-in for UnityEngine.HeaderAttribute: a heading in the inspector.
namespace UnityEngine
{
    /// <summary>
    /// Heading shown above a field in the inspector.
    /// </summary>
    public class HeaderAttribute : System.Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
