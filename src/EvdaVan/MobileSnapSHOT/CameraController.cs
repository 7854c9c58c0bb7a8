using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Switches between the overview camera and the trackup camera and places the one in use.
    /// </summary>
    public class CameraController : MonoBehaviour
    {
        /// <summary>
        /// Orthographic camera looking down on the flight plan.
        /// </summary>
        public GameObject OverviewCamera;
        /// <summary>
        /// Perspective camera behind the airplane.
        /// </summary>
        public GameObject TrackupCamera;
        public Camera CurrentCamera;

        public Camera GetCurrentViewingCamera()
        {
            return CurrentCamera;
        }

        /// <summary>
        /// Puts the current camera the distance above its parent, and sizes its view to it.
        /// </summary>
        public void SetCameraDistance(float distance)
        {
            CurrentCamera.transform.localPosition = new Vector3(0, distance, 0);
            CurrentCamera.orthographicSize = distance;
        }

        public float GetCameraDistance()
        {
            return CurrentCamera.transform.localPosition.y;
        }

        public void SetCameraParent(Transform parent)
        {
            CurrentCamera.transform.parent = parent;
        }

        public void SetFlightPlanOverviewCamera()
        {
            UseCamera(OverviewCamera);
            ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode = false;
        }

        /// <summary>
        /// The trackup camera, following the airplane's model.
        /// </summary>
        public void SetAutoTrackupViewMode()
        {
            UseCamera(TrackupCamera);
            SetCameraParent(ConfigurationFilesLoader.AirplaneController_Instance.AirplaneModelTransform);
            ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode = true;
        }

        /// <summary>
        /// The trackup camera, left where it is.
        /// </summary>
        public void SetManualTrackupViewMode()
        {
            UseCamera(TrackupCamera);
            SetCameraParent(null);
            ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode = true;
        }

        /// <summary>
        /// The part of the screen the current camera draws to, from 0 to 1.
        /// </summary>
        public void SetCameraViewRect(float x, float y, float width, float height)
        {
            CurrentCamera.rect = new Rect(x, y, width, height);
        }

        public void SetCameraFlightCenterPosition(Vector3 position)
        {
            ConfigurationFilesLoader.FlyPlanLoader_Instance.SetFlightPlanObjectPosition(position);
        }

        private void UseCamera(GameObject cameraObject)
        {
            CurrentCamera.enabled = false;
            CurrentCamera = cameraObject.GetComponent<Camera>();
            CurrentCamera.enabled = true;
        }
    }
}
