/*
 * Runs the app against a DeviceServer that listens on App.DevicePort and serves files from a
 * folder. The tests check what the app loads, which command lines reach the server after clicks,
 * and how the scene reacts to lines the server sends. StartWithDevice creates the server before
 * App.Start, and each test disposes it in a using block. Asynchronous traffic is awaited with
 * App.Until before asserting.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using EvdaVan.MobileSnapSHOT;
using Stubs.Device;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that talk to the device, with its stand-in on the configured port.
    /// </summary>
    public class DeviceTests
    {
        /// <summary>
        /// In these tests strip index k in strips lines up with child k of StripList, so one index
        /// addresses both a strip's line and its label.
        /// </summary>
        private static FlyPlanLoader Plan
        {
            get { return ConfigurationFilesLoader.FlyPlanLoader_Instance; }
        }

        /// <summary>
        /// The server must exist before App.Start, since HasConnected is expected right after
        /// start. The caller owns the returned server and disposes it.
        /// </summary>
        private static DeviceServer StartWithDevice(string folder)
        {
            DeviceServer device = new DeviceServer(App.DevicePort, folder);
            App.Start();
            return device;
        }

        /// <summary>
        /// A device folder with the sample files, less vor.txt, and the given display flags.
        /// </summary>
        private static string DeviceFolder(string noPhoto)
        {
            // Each call makes a new temporary folder holding only flightplan.txt and bool.xml, so
            // the app finds no vor.txt. noPhoto goes into the XML as given, here "true" or
            // "false".
            string folder = Directory.CreateTempSubdirectory().FullName;
            File.Copy(Path.Combine(AppContext.BaseDirectory, "flightplan.txt"), Path.Combine(folder, "flightplan.txt"));
            File.WriteAllText(Path.Combine(folder, "bool.xml"), "<bool><no_photo>" + noPhoto + "</no_photo></bool>");
            return folder;
        }

        private static Color LineColor(int strip)
        {
            return Plan.strips[strip].Line.Line.vectorObject.GetComponent<Renderer>().material.color;
        }

        private static Transform StripList
        {
            get { return GameObject.Find("Strip List Panel").transform; }
        }

        /// <summary>
        /// Leg colours repeat every three strips: strip k uses LegColors[k % 3], so strip 4 is red
        /// and strip 3 blue.
        /// </summary>
        private static readonly Color[] LegColors = { Color.blue, Color.red, Color.black };

        [Fact]
        public void StartLoadsTheDeviceFiles()
        {
            using (StartWithDevice(AppContext.BaseDirectory))
            {
                Assert.True(ConfigurationFilesLoader.HasConnected);
                Transform vors = GameObject.Find("VOR Manager").transform;
                Assert.Equal(new[] { "ALPHA", "BRAVO", "CHARLIE", "DELTA" }, VorNames());
                ConfigurationFilesLoader.CameraController_Instance.SetCameraDistance(50);
                App.Frames(1);
                Assert.Equal(0.5f, vors.GetChild(0).localScale.x, 3);

                Assert.Equal(6, StripList.childCount);
                for (int k = 0; k < 6; k++)
                {
                    Assert.Equal(LegColors[k % 3], StripList.GetChild(k).GetComponent<UILabel>().color);
                }
            }
            // Without vor.txt no VOR is created, yet all six strips still load, so a missing VOR
            // file does not stop start-up.
            using (StartWithDevice(DeviceFolder("false")))
            {
                Assert.Equal(0, GameObject.Find("VOR Manager").transform.childCount);
                Assert.Equal(6, Plan.strips.Count);
            }
            string crlf = DeviceFolder("false");
            // The same VOR file with CRLF line ends must give the same names, with no trailing
            // carriage return.
            File.WriteAllText(Path.Combine(crlf, "vor.txt"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "vor.txt")).Replace("\n", "\r\n"));
            using (StartWithDevice(crlf))
            {
                Assert.Equal(new[] { "ALPHA", "BRAVO", "CHARLIE", "DELTA" }, VorNames());
            }
        }

        private static string[] VorNames()
        {
            Transform vors = GameObject.Find("VOR Manager").transform;
            return Enumerable.Range(0, vors.childCount).Select(i => vors.GetChild(i).FindChild("VOR Label").GetComponent<UILabel>().text).ToArray();
        }

        [Fact]
        public void DisplayFlagsHidePlannedPhotoTicks()
        {
            using (StartWithDevice(DeviceFolder("true")))
            {
                Assert.Equal(6, Plan.strips.Count);
                // With no_photo true, every planned photo tick of every strip stays inactive.
                Assert.All(Plan.strips.SelectMany(s => s.PhotoTicks), tick => Assert.False(tick.activeSelf));
            }
        }

        [Fact]
        public void LegCommandsReachTheDevice()
        {
            using (DeviceServer device = StartWithDevice(AppContext.BaseDirectory))
            {
                App.Click("Sub Flight Plan Commands", "SendShowBlueLegCommand");
                // The blue leg is leg 1, and this first click hides it as "showLegs 1 False". The
                // frame after the wait lets the scene apply it. Strips 0 and 3 (k % 3 == 0) then
                // lose both line and label.
                App.Until(() => device.Received.Contains("showLegs 1 False"));
                App.Frames(1);
                for (int k = 0; k < 6; k++)
                {
                    Assert.Equal(k % 3 != 0, Plan.strips[k].Line.Line.active);
                    Assert.Equal(k % 3 != 0, StripList.GetChild(k).gameObject.activeSelf);
                }
                // With label 0 hidden, label 1 moves up to y 0, so the list is laid out over the
                // visible labels only.
                Assert.Equal(0f, StripList.GetChild(1).localPosition.y);

                App.Click("Sub Flight Plan Commands", "SendShowBlueLegCommand");
                App.Until(() => device.Received.Contains("showLegs 1 True"));
                Assert.True(Plan.strips[0].Line.Line.active);
                Assert.True(StripList.GetChild(0).gameObject.activeSelf);

                string[] methods = { "SendResetRedLegCommand", "SendResetDefaultLegsCommand", "SendBringToFrontBlackLegCommand", "SendBringToFrontAllLegsCommand", "SendSaveSuspendPhotographyCommand", "SendResetSuspendPhotographyCommand", "SendSaveSkipEverySecondPhoto", "SendResetSkipEverySecondPhoto", "SendShowAllLegsCommand" };
                // Nine clicks give eleven lines because SendBringToFrontAllLegsCommand sends
                // bringLegsToFront 1, 2 and 3. The expected order follows the click order.
                string[] lines = { "resetLegs 2", "resetDefaultBlueLegs", "bringLegsToFront 3", "bringLegsToFront 1", "bringLegsToFront 2", "bringLegsToFront 3", "saveSuspendedPhotography", "resetSuspendedPhotography", "saveSkipPhoto", "resetSkipPhoto", "showAllLegs" };
                foreach (string method in methods)
                {
                    App.Click("Sub Flight Plan Commands", method);
                }
                // The two showLegs lines come first, so the wait is for 2 + 11 = 13 lines, and the
                // comparison skips those two.
                App.Until(() => device.Received.Count == 2 + lines.Length);
                Assert.Equal(lines, device.Received.Skip(2));
            }
        }

        [Fact]
        public void StripClickShowsItsInformation()
        {
            using (StartWithDevice(AppContext.BaseDirectory))
            {
                App.Click("Tool Panel", "ToggleSearchLinePanel");
                // Opening the search line panel leaves the camera the upper three quarters of the
                // screen: y 0.25, height 0.75.
                Rect view = ConfigurationFilesLoader.CameraController_Instance.CurrentCamera.rect;
                Assert.Equal(0.25f, view.y);
                Assert.Equal(0.75f, view.height);

                // Clicking the third label selects strip index 2. The plan centre moves to (500,
                // 10, 400), the info text numbers the strip from 1 as "Strip#: 3", and its
                // background turns green.
                App.Click("Tool Panel", "SelectStripClick", StripList.GetChild(2).GetComponent<UILabel>());
                Assert.Equal(new Vector3(500, 10, 400), Plan.FlightPlanCenterObject.transform.position);
                Assert.Equal("Strip#: 3\nPhoto Count: 10\nSingleshot: N\nLine Adjusted: Y", App.Get<UILabel>("Select Strip Info Label").text);
                Assert.Equal(Color.green, StripList.GetChild(2).gameObject.FindChildUISprite("Background").color);

                // Selecting another strip rewrites the info text and turns the previous
                // selection's background back to white.
                App.Click("Tool Panel", "SelectStripClick", StripList.GetChild(4).GetComponent<UILabel>());
                Assert.Equal("Strip#: 5\nPhoto Count: 1\nSingleshot: Y\nLine Adjusted: N", App.Get<UILabel>("Select Strip Info Label").text);
                Assert.Equal(Color.white, StripList.GetChild(2).gameObject.FindChildUISprite("Background").color);
            }
        }

        [Fact]
        public void RunOverviewShowsTheRunStrip()
        {
            using (DeviceServer device = StartWithDevice(AppContext.BaseDirectory))
            {
                // The server starts run 2 and sends an airplane position. By the time the airplane
                // stands there, the run flag is already set.
                device.Send("run 2");
                device.Send("airplane (100,10,200)");
                App.Until(() => ConfigurationFilesLoader.AirplaneController_Instance.transform.position == new Vector3(100, 10, 200));
                Assert.True(ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted);

                App.Click("Overview", "EnterOverviewRunView");
                App.Frames(12);
                Assert.Equal(new Vector3(100, 10, 200), Plan.FlightPlanCenterObject.transform.position);
                for (int k = 0; k < 6; k++)
                {
                    // Run 2 maps to strip index 1, which turns red while every other strip turns
                    // black. Its photo ticks show green, while the ticks of strip 2 and the start
                    // and end points are hidden.
                    Assert.Equal(k == 1 ? Color.red : Color.black, LineColor(k));
                }
                Assert.All(Plan.strips[1].PhotoTicks, tick => Assert.True(tick.activeSelf && tick.GetComponent<Renderer>().material.color.Equals(Color.green)));
                Assert.All(Plan.strips[2].PhotoTicks, tick => Assert.False(tick.activeSelf));
                Assert.False(Plan.StartPoint.activeSelf);
                Assert.False(Plan.EndPoint.activeSelf);

                App.Click("Overview", "ExitOverviewRunView");
                // Leaving the overview restores the leg colours, for example strip 5 back to
                // black.
                for (int k = 0; k < 6; k++)
                {
                    Assert.Equal(LegColors[k % 3], LineColor(k));
                }
                device.Send("end");
                App.Until(() => !ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted);
            }
        }

        [Fact]
        public void WaypointShowsTriangleAndTexts()
        {
            using (DeviceServer device = StartWithDevice(AppContext.BaseDirectory))
            {
                // The waypoint line is split on semicolons. The triangle appears at the sent x and
                // z but at y 20, and the fourth and fifth fields become the two distance texts at
                // the same x.
                device.Send("waypoint (300,0,450);True;True;12 NM ALPHA;30 NM BRAVO;info");
                Transform displayer = GameObject.Find("Waypoint Displayer").transform;
                GameObject triangle = displayer.FindChild("Waypoint").gameObject;
                App.Until(() => triangle.activeSelf);
                Assert.Equal(new Vector3(300, 20, 450), triangle.transform.position);
                foreach (string[] text in new[] { new[] { "Text to Nearest VOR", "12 NM ALPHA" }, new[] { "Text to Selected VOR", "30 NM BRAVO" } })
                {
                    GameObject shown = displayer.FindChild(text[0]).gameObject;
                    Assert.True(shown.activeSelf);
                    Assert.Equal(text[1], shown.GetComponent<TextMesh>().text);
                    Assert.Equal(300f, shown.transform.position.x);
                }

                // Frames that take up the camera changes still pending, so only trackup changes below.
                App.Frames(5);
                // Each trackup click toggles the waypoint display: the first hides the triangle
                // and texts, the second shows them again.
                App.Click("Trackup Button", "OnClick");
                Assert.False(triangle.activeSelf);
                Assert.False(displayer.FindChild("Text to Nearest VOR").gameObject.activeSelf);

                App.Click("Trackup Button", "OnClick");
                Assert.True(triangle.activeSelf);
                Assert.True(displayer.FindChild("Text to Nearest VOR").gameObject.activeSelf);
            }
        }

        [Fact]
        public void StopGameLogsOff()
        {
            using (DeviceServer device = StartWithDevice(AppContext.BaseDirectory))
            {
                // StopGame clears HasConnected and requests quit at once, while logOff reaches the
                // server later, hence the wait.
                UnityHelper.StopGame();
                Assert.False(ConfigurationFilesLoader.HasConnected);
                Assert.True(Application.quitRequested);
                App.Until(() => device.Received.Contains("logOff"));
            }
        }
    }
}
