using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Helpers for NGUI panels.
    /// </summary>
    public static class NGUIPanelHelper
    {
        /// <summary>
        /// Keeps the panel's centre inside the screen; the UI root's origin is the screen's centre.
        /// </summary>
        public static void CheckPanelBounds(Transform panel)
        {
            Vector3 position = panel.localPosition;
            float halfWidth = Screen.width * 0.5f;
            float halfHeight = Screen.height * 0.5f;
            panel.localPosition = new Vector3(Mathf.Clamp(position.x, -halfWidth, halfWidth), Mathf.Clamp(position.y, -halfHeight, halfHeight), position.z);
        }
    }
}
