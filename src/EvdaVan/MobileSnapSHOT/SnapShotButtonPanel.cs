using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The toolbar of the main screen.
    /// </summary>
    public class SnapShotButtonPanel : MonoBehaviour
    {
        public TrackupButton TrackupButton;
        public Color PrimaryButtonColor = Color.white;
    }
}
