/*
 * Checks app behaviour that needs no device connection: sub flight plan panels, the tools tab once
 * a run starts, overview zoom and the trackup camera, commands refused while disconnected, and the
 * UnityHelper helpers. Every test except UnityHelperRules calls App.Start first. It then drives
 * the scene through App.Click and App.Frames and reads results from scene objects and the
 * ConfigurationFilesLoader instances.
 */
using System.Globalization;
using UnityEngine;
using EvdaVan.MobileSnapSHOT;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that run without a device.
    /// </summary>
    public class AppTests
    {
        /// <summary>
        /// Index k here must match index k of the method names in EachSubFlightPlanPanelShowsAlone,
        /// because click i is expected to show panel i only.
        /// </summary>
        private static readonly string[] Panels = { "Options Panel", "Show Legs Panel", "Reset Legs Panel", "Bring Legs To Front Panel", "Suspend Photography Panel", "Skip Photos Panel" };

        /// <summary>
        /// Returns activeSelf of each panel in Panels order, looked up by name under the commands
        /// object. A missing object or child ends in a null reference rather than false.
        /// </summary>
        private static bool[] PanelsShown()
        {
            Transform commands = GameObject.Find("Sub Flight Plan Commands").transform;
            return System.Array.ConvertAll(Panels, name => commands.FindChild(name).gameObject.activeSelf);
        }

        [Fact]
        public void EachSubFlightPlanPanelShowsAlone()
        {
            App.Start();
            Assert.All(PanelsShown(), Assert.False);

            string[] methods = { "ShowOptionsPanel", "ShowLegPanel", "ShowResetLegPanel", "ShowBringLegsToFrontPanel", "ShowSuspendPhotographyPanel", "ShowSkipPhotosPanel" };
            for (int i = 0; i < methods.Length; i++)
            {
                App.Click("Sub Flight Plan Commands", methods[i]);
                bool[] shown = PanelsShown();
                for (int k = 0; k < Panels.Length; k++)
                {
                    // Panel k must be shown exactly when k equals i. After the third click,
                    // ShowResetLegPanel, only shown[2] is true, so the panel from the previous
                    // click must have been hidden again.
                    Assert.Equal(i == k, shown[k]);
                }
            }
        }

        [Fact]
        public void RunStartClosesTheToolsTab()
        {
            App.Start();
            App.Click("Tool Panel", "ToggleExpandPanel");
            Assert.True(App.Get<TabPanelScript>("Tool Panel").IsExpanded);
            Assert.True(App.Get<BoxCollider>("Tools Tab Button").enabled);

            // Setting the flag directly and letting one frame pass is enough to collapse the tab
            // and disable its button collider, so the change is picked up during a frame update,
            // not by a click.
            ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted = true;
            App.Frames(1);

            Assert.False(App.Get<TabPanelScript>("Tool Panel").IsExpanded);
            Assert.False(App.Get<BoxCollider>("Tools Tab Button").enabled);
        }

        [Fact]
        public void OverviewCameraZoomsAndReturnsToTrackup()
        {
            App.Start();
            ConfigurationFilesLoader.CameraController_Instance.SetCameraDistance(50);
            App.Frames(1);
            Assert.Equal(5f, App.Get<OverviewScript>("Overview").ZoomSpeed, 3);
            Assert.False(ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode);

            // Trackup is requested before the run starts. Trackup mode is on, and the trackup
            // camera object is the current viewing camera, only after the run flag is set and a
            // frame passes.
            App.Click("Trackup Button", "OnClick");
            ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted = true;
            App.Frames(1);

            Assert.True(ConfigurationFilesLoader.TrackupView_Instance.TrackUpMode);
            Assert.Same(ConfigurationFilesLoader.CameraController_Instance.TrackupCamera, ConfigurationFilesLoader.CameraController_Instance.GetCurrentViewingCamera().gameObject);
        }

        [Fact]
        public void CommandsWithoutDeviceAreNotSent()
        {
            App.Start();
            Assert.False(ConfigurationFilesLoader.HasConnected);
            SubFlightPlanCommands.Instance.SendShowBlueLegCommand();
            SubFlightPlanCommands.Instance.SendShowAllLegsCommand();
            TcpInteraction tcp = ConfigurationFilesLoader.TcpInteraction_Instance;
            Assert.Equal(TcpInteraction.ErrorCode.NotConnected, tcp.showLegsCommand(2, false));
            Assert.Equal(TcpInteraction.ErrorCode.NotConnected, tcp.resetLegsCommand(1));
            Assert.Equal(TcpInteraction.ErrorCode.NotConnected, tcp.logOffServer());
            Assert.True(ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan1.LegShown);
            Assert.True(ConfigurationFilesLoader.FlyPlanLoader_Instance.SubFlightPlan2.LegShown);
            Assert.False(ConfigurationFilesLoader.HasConnected);
        }

        [Fact]
        public void UnityHelperRules()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German culture writes decimals with a comma, so the ParseVector3 check shows "1.5"
            // is read the same under this culture. The finally block restores the caller's
            // culture.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // An exact multiple stays as it is, and -1 rounds up to 5.
                Assert.Equal(10, UnityHelper.RoundUp(10, 5));
                Assert.Equal(5, UnityHelper.RoundUp(-1, 5));
                Assert.Equal(5, UnityHelper.RoundDown(3, 5));
                Assert.Equal(10, UnityHelper.RoundDown(12, 5));

                Assert.Equal(new Vector3(1.5f, 2, -3), UnityHelper.ParseVector3("(1.5,2,-3)"));

                Assert.Equal(12.5f, UnityHelper.GetNormalizeValue(200, 100, 50), 3);

                Assert.Equal("a b", UnityHelper.ASCIIReplaceCharacter("a_b", (byte)'_', (byte)' '));
                // A character outside ASCII comes back as '?', so the text passes through an ASCII
                // conversion before the byte replacement.
                Assert.Equal("caf?", UnityHelper.ASCIIReplaceCharacter("café", (byte)'_', (byte)' '));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }
    }
}
