using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// State of the photography run that the device reports, and the interaction cursor.
    /// </summary>
    public class SnapShotInteraction : MonoBehaviour
    {
        /// <summary>
        /// True from the device's run line until its end line.
        /// </summary>
        public bool IsRunStarted = false;
        public GameObject cursor;
    }
}
