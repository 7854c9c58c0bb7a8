using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// A toolbar button that stays pressed until it is clicked again.
    /// </summary>
    public class ToolbarButton : MonoBehaviour
    {
        public bool toggled = false;
        public bool shown = true;

        /// <summary>
        /// NGUI sends OnClick to the clicked object.
        /// </summary>
        void OnClick()
        {
            toggled = !toggled;
        }
    }
}
