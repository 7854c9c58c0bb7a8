// Stand-in for UnityEngine.SerializeField: marks a private field as saved with the scene.
namespace UnityEngine
{
    /// <summary>
    /// A private field that the inspector shows and the scene saves.
    /// </summary>
    public class SerializeField : System.Attribute
    {
    }
}
