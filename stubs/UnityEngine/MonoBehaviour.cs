// Stand-in for UnityEngine.MonoBehaviour: the base of the scripts, run by the player loop.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// Base class of scripts; PlayerLoop calls their Start, Update and LateUpdate.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Runs the routine up to its first yield now, and on from there once a frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.StartCoroutine(routine);
        }

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
            copy.started = false;
            return copy;
        }
    }
}
