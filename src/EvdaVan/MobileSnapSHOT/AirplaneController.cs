using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The airplane; the device's airplane lines move its transform.
    /// </summary>
    public class AirplaneController : MonoBehaviour
    {
        /// <summary>
        /// The airplane's model, a child of this object.
        /// </summary>
        public Transform AirplaneModelTransform;
    }
}
