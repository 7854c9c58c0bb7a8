using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// A panel that a tab expands and collapses.
    /// </summary>
    public class TabPanelScript : MonoBehaviour
    {
        public bool IsExpanded = false;

        public void ToggleExpandPanel()
        {
            IsExpanded = !IsExpanded;
        }
    }
}
