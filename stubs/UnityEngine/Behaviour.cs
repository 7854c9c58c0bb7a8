// Stand-in for UnityEngine.Behaviour: a component that can be switched off.
namespace UnityEngine
{
    /// <summary>
    /// A component with an enabled flag.
    /// </summary>
    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}
