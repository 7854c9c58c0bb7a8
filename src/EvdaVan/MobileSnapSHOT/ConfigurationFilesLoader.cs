/*
 * Builds the whole scene in code at start-up. It reads the device's address and port from
 * Configuration.xml beside the program, adds the shared scripts to its own object, and creates the
 * prefabs, map, airplane, cameras, flight plan, VOR manager and panels. Each key component is
 * published in a static field, which is how the other scripts reach one another. Unity runs a
 * component's Awake as soon as it is added to an active object, so the order of creation matters.
 * After building, it connects, asks for the device's files only if connected, then loads VOR
 * positions, display flags and the flight plan.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml.Linq;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The start of the app: reads the configuration file, builds the scene's objects, connects to
    /// the device and loads its files, all in Awake so that every other script's Start finds them.
    /// </summary>
    public class ConfigurationFilesLoader : MonoBehaviour
    {
        /// <summary>
        /// These fields are set once in Awake; CameraController, FlyPlanLoader and ObjectScaler
        /// reach each other through them rather than by searching the scene.
        /// </summary>
        public static TrackupView TrackupView_Instance;
        public static CameraController CameraController_Instance;
        public static SnapShotInteraction SnapShotInteraction_Instance;
        public static SnapShotButtonPanel SnapShotButtonPanel_Instance;
        public static FlyPlanLoader FlyPlanLoader_Instance;
        public static AirplaneController AirplaneController_Instance;
        public static ObjectScaler ObjectScaler_Instance;
        public static TcpInteraction TcpInteraction_Instance;
        public static TcpFileRequester TcpFileRequester_Instance;
        public static BackgroundLoader BackgroundLoader_Instance;
        /// <summary>
        /// True while the command connection to the device is open.
        /// </summary>
        public static bool HasConnected;

        void Awake()
        {
            XElement configuration = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Configuration.xml"));
            string deviceAddress = xmlHelper.getElementValue(configuration, "DeviceAddress", "127.0.0.1");
            // int.Parse throws if the port element holds anything but an integer, which stops
            // Awake before any object is built.
            int devicePort = int.Parse(xmlHelper.getElementValue(configuration, "DevicePort", "5120"));

            // GroupManager must come first: its Awake sets GroupManager.Instance, and every
            // Member's Awake registers with that instance the moment CreatePanel adds it.
            gameObject.AddComponent<GroupManager>();
            TrackupView_Instance = gameObject.AddComponent<TrackupView>();
            SnapShotInteraction_Instance = gameObject.AddComponent<SnapShotInteraction>();
            SnapShotInteraction_Instance.cursor = Create("Cursor", transform);
            TcpInteraction_Instance = gameObject.AddComponent<TcpInteraction>();
            TcpFileRequester_Instance = gameObject.AddComponent<TcpFileRequester>();
            ObjectScaler_Instance = gameObject.AddComponent<ObjectScaler>();

            // Prefabs are kept under an inactive holder, so only their copies take part.
            GameObject prefabs = Create("Prefabs", null);
            // The holder is made inactive before its children get their components, so Vor and
            // UILabel on the prefabs are not woken until a copy is made.
            prefabs.SetActive(false);
            GameObject vorPrefab = Create("VOR", prefabs.transform);
            vorPrefab.AddComponent<Vor>();
            Create("VOR Label", vorPrefab.transform).AddComponent<UILabel>();
            GameObject stripLabelPrefab = Create("Select Strip Label", prefabs.transform);
            stripLabelPrefab.AddComponent<UILabel>().height = 40;
            Create("Background", stripLabelPrefab.transform).AddComponent<UISprite>();
            Create("Line", stripLabelPrefab.transform).AddComponent<UISprite>().height = 2;

            BackgroundLoader_Instance = Create("Background", null).AddComponent<BackgroundLoader>();
            BackgroundLoader_Instance.groundObject = Create("Ground", BackgroundLoader_Instance.transform);

            AirplaneController_Instance = Create("Airplane", null).AddComponent<AirplaneController>();
            AirplaneController_Instance.AirplaneModelTransform = Create("Airplane Model", AirplaneController_Instance.transform).transform;

            CameraController_Instance = Create("Camera Controller", null).AddComponent<CameraController>();
            CameraController_Instance.OverviewCamera = Create("Overview Camera", CameraController_Instance.transform);
            // The overview camera starts as CurrentCamera and the trackup camera starts disabled.
            // This keeps exactly one camera on, which CameraController.UseCamera relies on when it
            // turns off the current camera and turns on the next.
            CameraController_Instance.CurrentCamera = CameraController_Instance.OverviewCamera.AddComponent<Camera>();
            CameraController_Instance.CurrentCamera.orthographic = true;
            CameraController_Instance.OverviewCamera.AddComponent<OverviewCameraScript>();
            CameraController_Instance.TrackupCamera = Create("Trackup Camera", CameraController_Instance.transform);
            CameraController_Instance.TrackupCamera.AddComponent<Camera>().enabled = false;

            FlyPlanLoader_Instance = Create("Flight Plan", null).AddComponent<FlyPlanLoader>();
            // The centre object is a root object rather than a child of the flight plan, so moving
            // it does not move the strips.
            FlyPlanLoader_Instance.FlightPlanCenterObject = Create("Flight Plan Center", null);
            // The markers stay hidden until LoadFlightPlan places them and calls
            // EnableStarEndPoints(true).
            FlyPlanLoader_Instance.StartPoint = CreateMarker("Start Point", FlyPlanLoader_Instance.transform);
            FlyPlanLoader_Instance.EndPoint = CreateMarker("End Point", FlyPlanLoader_Instance.transform);
            FlyPlanLoader_Instance.LineMaterial = new Material(Shader.Find("Unlit/Color"));

            Create("Overview", null).AddComponent<OverviewScript>();
            VorManagerScript vorManager = Create("VOR Manager", null).AddComponent<VorManagerScript>();
            vorManager.VORPrefab = vorPrefab;
            TcpInteraction_Instance.WaypointDisplayer = Create("Waypoint Displayer", null).AddComponent<VorWaypointTextsDisplayer>();

            CreateUserInterface(stripLabelPrefab);

            // HasConnected is read straight after Connect returns. Without a connection no files
            // are requested, so LoadFlightPlan finds no stream and returns, leaving the plan
            // empty.
            TcpInteraction_Instance.Connect(deviceAddress, devicePort);
            if (HasConnected)
            {
                TcpFileRequester_Instance.RequestFiles(deviceAddress, devicePort);
            }
            vorManager.LoadVorPositions();
            // The display flags must be loaded before the flight plan, because LoadFlightPlan ends
            // with EnablePlannedPhotoTicks, which reads BoolRecord.photoTicksShow.
            FlyPlanLoader_Instance.BoolRecord.loadFromFile();
            // This runs last because it reads the overview camera's aspect to size
            // DefaultCameraHeight, and that camera is created above.
            FlyPlanLoader_Instance.LoadFlightPlan();
        }

        /// <summary>
        /// The toolbar, the command panels, the tools tab and the select-strip panel.
        /// </summary>
        private void CreateUserInterface(GameObject stripLabelPrefab)
        {
            SnapShotButtonPanel_Instance = Create("Snap Shot Button Panel", null).AddComponent<SnapShotButtonPanel>();
            GameObject trackupButton = Create("Trackup Button", SnapShotButtonPanel_Instance.transform);
            SnapShotButtonPanel_Instance.TrackupButton = trackupButton.AddComponent<TrackupButton>();
            SnapShotButtonPanel_Instance.TrackupButton.ToolbarButton = trackupButton.AddComponent<ToolbarButton>();

            SubFlightPlanCommands commands = Create("Sub Flight Plan Commands", null).AddComponent<SubFlightPlanCommands>();
            // All six panels share the "Sub Flight Plan" group. GroupManager.EnableOnlyMember with
            // one panel's name shows that panel and hides the other five.
            commands.OptionsPanel = CreatePanel("Options Panel", "Sub Flight Plan", commands.transform);
            commands.ShowLegsPanel = CreatePanel("Show Legs Panel", "Sub Flight Plan", commands.transform);
            commands.ResetLegsPanel = CreatePanel("Reset Legs Panel", "Sub Flight Plan", commands.transform);
            commands.BringLegsToFrontsPanel = CreatePanel("Bring Legs To Front Panel", "Sub Flight Plan", commands.transform);
            commands.SuspendPhotographyPanel = CreatePanel("Suspend Photography Panel", "Sub Flight Plan", commands.transform);
            commands.SkipPhotosPanel = CreatePanel("Skip Photos Panel", "Sub Flight Plan", commands.transform);

            UIConfigCommands configCommands = Create("UI Config Commands", null).AddComponent<UIConfigCommands>();
            configCommands.ConfigurationPanel = CreatePanel("Configuration Panel", "Configuration", configCommands.transform);
            // The panel is hidden only after its Member has registered while active, so
            // GroupManager can still find it and show it later.
            configCommands.ConfigurationPanel.gameObject.SetActive(false);

            GameObject toolPanel = Create("Tool Panel", null);
            toolPanel.AddComponent<TabPanelScript>();
            toolPanel.AddComponent<TweenPosition>();
            ToolPanelScript tools = toolPanel.AddComponent<ToolPanelScript>();
            tools.ToolsTabButton = Create("Tools Tab Button", toolPanel.transform);
            tools.ToolsTabButton.AddComponent<BoxCollider>();
            Create("Background", tools.ToolsTabButton.transform).AddComponent<UISprite>().height = 60;
            Create("Tools Grid Button Panel", toolPanel.transform).AddComponent<UIGrid>().cellHeight = 80;
            tools.SelectStripLabelPrefab = stripLabelPrefab;

            tools.SelectStripPanel = Create("Select Strip Panel", null);
            // The UI origin is the screen's centre, so this puts the panel one screen height down.
            // On a 600-pixel screen it sits at y = -600, below the bottom edge at -300.
            tools.SelectStripPanel.transform.localPosition = new Vector3(0, -Screen.height, 0);
            tools.SelectStripPanel.AddComponent<TabPanelScript>();
            tools.SelectStripPanel.AddComponent<TweenPosition>();
            Create("Background", tools.SelectStripPanel.transform).AddComponent<UISprite>();
            tools.StripListPanel = Create("Strip List Panel", tools.SelectStripPanel.transform);
            UIPanel stripList = tools.StripListPanel.AddComponent<UIPanel>();
            // The strip list is half the screen's width and a quarter of its height; an 800 by 600
            // screen gives 400 by 150.
            stripList.width = Screen.width * 0.5f;
            stripList.height = Screen.height * 0.25f;
            UIGrid stripGrid = tools.StripListPanel.AddComponent<UIGrid>();
            stripGrid.cellHeight = 40;
            stripGrid.repositionNow = true;
            tools.SelectStripInfoLabel = Create("Select Strip Info Label", tools.SelectStripPanel.transform).AddComponent<UILabel>();
            // The info label sits a quarter of the screen's width to the right of the panel's
            // origin, beside the strip list.
            tools.SelectStripInfoLabel.transform.localPosition = new Vector3(Screen.width * 0.25f, 0, 0);
        }

        /// <summary>
        /// Creates an active object, attaches it to the parent (or leaves it at the root for null),
        /// then resets its transform relative to that parent.
        /// </summary>
        private static GameObject Create(string name, Transform parent)
        {
            GameObject gameObject = new GameObject(name);
            gameObject.transform.parent = parent;
            gameObject.transform.ResetTransform();
            return gameObject;
        }

        /// <summary>
        /// A blank marker on the flight-plan plane, hidden until a flight plan is loaded.
        /// </summary>
        private static GameObject CreateMarker(string name, Transform parent)
        {
            GameObject marker = Create(name, parent);
            marker.AddComponent<MeshFilter>();
            marker.AddComponent<MeshRenderer>();
            marker.SetActive(false);
            return marker;
        }

        /// <summary>
        /// Member's Awake runs inside AddComponent, before GroupName and Name are set; it only adds
        /// the panel to the list, so setting them afterwards is enough. The panel's Name is the
        /// object's name, so group calls use the same names the scene shows.
        /// </summary>
        private static Member CreatePanel(string name, string groupName, Transform parent)
        {
            Member panel = Create(name, parent).AddComponent<Member>();
            panel.GroupName = groupName;
            panel.Name = name;
            return panel;
        }
    }
}
