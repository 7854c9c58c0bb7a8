using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Keeps the overview camera zoom speed in step with the camera distance and switches between
    /// plan, run and airplane overview views.
    /// </summary>
    public class OverviewScript : MonoBehaviour
    {
        /// <summary>
        /// Indicator of overview camera.
        /// </summary>
        public GameObject TrackupOverviewMarker;
        /// <summary>
        /// Overview distance, ortho size of overview camera.
        /// </summary>
        public float OverviewDistance = 1;
        /// <summary>
        /// Saved previous preferred distance in planning-pan mode, before switching to overview mode.
        /// </summary>
        public float PrevOverviewDistance;
        /// <summary>
        /// Minimum ortho size of overview camera, to make trackup sphere visually.
        /// </summary>
        public float OverviewFlightPlanDistMin = 0.2f;
        /// <summary>
        /// Maximum ortho size of overview camera, to make trackup sphere visually.
        /// </summary>
        public float OverviewFlightPlanDistMax = 1000;
        /// <summary>
        /// Scale factor of flight plan, to make trackup sphere in overview camera.
        /// </summary>
        public float OverviewFlightPlanScaler = 0.25f;
        /// <summary>
        /// Zoom speed in/out of overview camera
        /// </summary>
        public float ZoomSpeed = 0.5f;
        /// <summary>
        /// Zoom speed scale factor.
        /// </summary>
        public float OverviewZoomSpeedScaler = 0.1f;
        /// <summary>
        /// Minimum speed os overview camera zoom in/out
        /// </summary>
        public float OverviewZoomSpeedMin = 0.01f;
        /// <summary>
        /// Maximum spped of overview camera zoom in/out
        /// </summary>
        public float OverviewZoomSpeedMax = 1000;

        public float ZoomDelay = 0.5f;

        public Vector3 PrevOveriewPosition;

        /// <summary>
        /// Is overview mode of run view: fixed on trackup sphere, not moving airplane.
        /// </summary>
        public bool IsTrackupOverviewMode = false;


        private float prevPreferredDistance;
        private bool IsZooming = false;

        // Use this for initialization
        void Start()
        {
            SetFlightPlanObjectOverviewCamera();
        }

        // Update is called once per frame
        void Update()
        {
            if (!ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode || IsTrackupOverviewMode)
            {
                // The zoom speed is worked out again only when the distance changes: distance
                // times the scaler, kept between the min and max. At distance 50 with scaler 0.1
                // the speed is 5.
                if (prevPreferredDistance != ConfigurationFilesLoader.CameraController_Instance.GetCameraDistance())
                {
                    ZoomSpeed = Mathf.Clamp(ConfigurationFilesLoader.CameraController_Instance.GetCameraDistance() * OverviewZoomSpeedScaler, OverviewZoomSpeedMin, OverviewZoomSpeedMax);

                    prevPreferredDistance = ConfigurationFilesLoader.CameraController_Instance.GetCameraDistance();
                }
            }


            // Leaving the run always ends overview mode, so the next run starts outside it.
            if (!ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted)
            {
                IsTrackupOverviewMode = false;
            }
        }

        void LateUpdate()
        {
            // While a run is going with trackup toggled on and visible, and not in overview mode,
            // the camera is set to manual and then to auto trackup every frame to go back to
            // trackup.
            if (!IsTrackupOverviewMode && ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted
                && ConfigurationFilesLoader.SnapShotButtonPanel_Instance.TrackupButton.ToolbarButton.toggled
                && ConfigurationFilesLoader.SnapShotButtonPanel_Instance.TrackupButton.ToolbarButton.shown)
            {
                //from other panel
                ConfigurationFilesLoader.CameraController_Instance.SetManualTrackupViewMode();
                ConfigurationFilesLoader.CameraController_Instance.SetAutoTrackupViewMode();
                ConfigurationFilesLoader.SnapShotButtonPanel_Instance.TrackupButton.TurnOnTrackUpButton();
            }
            else if (ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted && ConfigurationFilesLoader.FlyPlanLoader_Instance.IsStartEndEnabled && IsTrackupOverviewMode)
            {
                EnterOverviewRunView();
            }

            if (ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted)
            {
                // During a run, start and end points are hidden and first and last photos are
                // shown every frame, after the branches above.
                ConfigurationFilesLoader.FlyPlanLoader_Instance.EnableStarEndPoints(false);
                ConfigurationFilesLoader.FlyPlanLoader_Instance.TurnOnFirstLastPhotos();
            }
        }

        /// <summary>
        /// Caculate ortho size of flight plan object overview camera, to make trackup sphere visually.
        /// </summary>
        /// <returns></returns>
        public float GetFlightPlanOverviewDistance()
        {
            return ConfigurationFilesLoader.FlyPlanLoader_Instance.DefaultCameraHeight;
        }

        /// <summary>
        /// Set overview camera view of a flight plan object.
        /// </summary>
        public void SetFlightPlanObjectOverviewCamera()
        {
            OverviewDistance = GetFlightPlanOverviewDistance();

            ConfigurationFilesLoader.CameraController_Instance.SetFlightPlanOverviewCamera();
            ConfigurationFilesLoader.CameraController_Instance.SetCameraParent(ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform);
            ConfigurationFilesLoader.CameraController_Instance.SetCameraDistance(OverviewDistance);
        }

        /// <summary>
        /// Set overview camera view of a run, using a flight plan object .
        /// </summary>
        public void SetRunOverviewCamera()
        {
            ConfigurationFilesLoader.CameraController_Instance.SetFlightPlanOverviewCamera();
            OverviewDistance = GetFlightPlanOverviewDistance();
            ConfigurationFilesLoader.CameraController_Instance.SetCameraDistance(OverviewDistance);
            // The centre object is moved to the airplane before the camera is made its child, so
            // the camera is placed around the airplane.
            ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform.position = ConfigurationFilesLoader.AirplaneController_Instance.transform.position;
            ConfigurationFilesLoader.CameraController_Instance.SetCameraParent(ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform);
        }

        /// <summary>
        /// Switch overview camera viewing a flight plan object to viewing airplane actual position.
        /// </summary>
        public void SetAirplaneOverviewCamera()
        {
            ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform.position = ConfigurationFilesLoader.AirplaneController_Instance.transform.position;
            ConfigurationFilesLoader.FlyPlanLoader_Instance.SetFlightPlanObjectPosition(ConfigurationFilesLoader.AirplaneController_Instance.transform.position);
            ConfigurationFilesLoader.CameraController_Instance.SetCameraParent(ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform);
        }

        public void EnterOverviewRunView()
        {
            SetRunOverviewCamera();
            // Replaces the distance that SetRunOverviewCamera just applied with the overview
            // camera script's own distance.
            ConfigurationFilesLoader.CameraController_Instance.SetCameraDistance(ConfigurationFilesLoader.CameraController_Instance.OverviewCamera.GetComponent<OverviewCameraScript>().Distance);
            ConfigurationFilesLoader.FlyPlanLoader_Instance.SetStripsColor(Color.black);
            ConfigurationFilesLoader.FlyPlanLoader_Instance.TurnOnSelectStrip();
            ConfigurationFilesLoader.FlyPlanLoader_Instance.EnablePlannedPhotoTicks(false);
            ConfigurationFilesLoader.FlyPlanLoader_Instance.TurnOnSelectedPhotoTicks();
            ConfigurationFilesLoader.FlyPlanLoader_Instance.TurnOnFirstLastPhotos();
            ConfigurationFilesLoader.FlyPlanLoader_Instance.EnableStarEndPoints(false);
            ConfigurationFilesLoader.FlyPlanLoader_Instance.EnableStripSeqNumbers(false);
            // Set before the flight plan is scaled, since scaling may read this mode.
            IsTrackupOverviewMode = true;
            ConfigurationFilesLoader.ObjectScaler_Instance.ScaleFlightPlan();

            StartCoroutine(ConfigurationFilesLoader.FlyPlanLoader_Instance.DrawOverviewRunPhotos());
        }

        public void ExitOverviewRunView()
        {
            ConfigurationFilesLoader.FlyPlanLoader_Instance.SetStripsDefaultColor();
            ConfigurationFilesLoader.FlyPlanLoader_Instance.SetAllPlannedPhotoNormalView();
            IsTrackupOverviewMode = false;
        }

        /// <summary>
        /// Saved previous overview camera values ortho size and flight plan center location when flight plan editing.
        /// </summary>
        public void SetPreviousOverviewValues()
        {
            // Saves the orthographic size, which is the overview distance.
            PrevOverviewDistance = ConfigurationFilesLoader.CameraController_Instance.CurrentCamera.orthographicSize;
            PrevOveriewPosition = ConfigurationFilesLoader.FlyPlanLoader_Instance.FlightPlanCenterObject.transform.position;
        }

        private void CheckTrackupOverviewStatus()
        {
        }
    }
}
