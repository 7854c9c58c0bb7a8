using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Settings of the overview camera.
    /// </summary>
    public class OverviewCameraScript : MonoBehaviour
    {
        /// <summary>
        /// Camera distance used for the overview of a run.
        /// </summary>
        public float Distance = 200;
    }
}
