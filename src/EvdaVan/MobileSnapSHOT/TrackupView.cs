using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Holds which view is in use: the trackup camera behind the airplane, or the overview.
    /// </summary>
    public class TrackupView : MonoBehaviour
    {
        public bool TrackUpMode = false;
    }
}
