using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The toolbar button that switches to the trackup view.
    /// </summary>
    public class TrackupButton : MonoBehaviour
    {
        public ToolbarButton ToolbarButton;

        public bool IsTrackup { get { return ToolbarButton.toggled; } }

        public void TurnOnTrackUpButton()
        {
            ToolbarButton.toggled = true;
        }
    }
}
