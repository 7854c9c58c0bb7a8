using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Scales the flight plan's ticks, points and lines with the camera distance.
    /// </summary>
    public class ObjectScaler : MonoBehaviour
    {
        public float ScaleMin = 0.1f;
        public float ScaleMax = 1f;
        public float Scaler = 0.01f;

        /// <summary>
        /// Scale is camera distance times Scaler, clamped to ScaleMin..ScaleMax.
        /// </summary>
        public void ScaleFlightPlan()
        {
            FlyPlanLoader loader = ConfigurationFilesLoader.FlyPlanLoader_Instance;
            float scale = Mathf.Clamp(ConfigurationFilesLoader.CameraController_Instance.GetCameraDistance() * Scaler, ScaleMin, ScaleMax);
            Vector3 size = new Vector3(scale, scale, scale);
            foreach (FlyPlanStrip strip in loader.strips)
            {
                foreach (GameObject tick in strip.PhotoTicks)
                {
                    tick.transform.localScale = size;
                }
                strip.Line.SetLineWidth(loader.LineWidth * scale);
            }
            loader.StartPoint.transform.localScale = size;
            loader.EndPoint.transform.localScale = size;
        }
    }
}
