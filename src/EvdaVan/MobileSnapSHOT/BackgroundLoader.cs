using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Owns the map plane the flight plan is drawn over.
    /// </summary>
    public class BackgroundLoader : MonoBehaviour
    {
        /// <summary>
        /// The map plane, at height 0.
        /// </summary>
        public GameObject groundObject;
    }
}
