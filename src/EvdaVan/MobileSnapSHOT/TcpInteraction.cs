/*
 * Keeps one TCP connection to the device and the shared ConfigurationFilesLoader.HasConnected flag
 * that guards it. Connect must run first: Send and Update both return early while the flag is
 * false, so client and stream are used only after a successful connect. Commands go out through
 * Send as single UTF-8 lines ending in "\n". The leg commands change local leg visibility only
 * when the write succeeded. Each frame, Update drains the bytes that have arrived without
 * blocking, keeps any unfinished line for the next frame, and passes each complete line to Apply,
 * which sets run state, the airplane position or the waypoint display.
 */
using UnityEngine;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// The command connection to the device: sends one line a command, and applies the lines the
    /// device sends in Update.
    /// </summary>
    public class TcpInteraction : MonoBehaviour
    {
        /// <summary>
        /// Result of sending a command.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// Sent means only that the bytes were written to the stream, not that the device acted
            /// on them.
            /// </summary>
            Sent,
            NotConnected,
            Failed
        }

        /// <summary>
        /// Shows the waypoint that the device's waypoint lines give.
        /// </summary>
        public VorWaypointTextsDisplayer WaypointDisplayer;

        private TcpClient client;
        private NetworkStream stream;
        /// <summary>
        /// The decoder is kept between reads so that a multi-byte UTF-8 character split across two
        /// reads is still decoded whole.
        /// </summary>
        private Decoder decoder = Encoding.UTF8.GetDecoder();
        /// <summary>
        /// Holds the text after the last newline, an unfinished line that waits for a later frame.
        /// </summary>
        private StringBuilder incoming = new StringBuilder();

        /// <summary>
        /// Sets HasConnected when the device answers.
        /// </summary>
        public void Connect(string address, int port)
        {
            try
            {
                // The TcpClient constructor connects synchronously, so Connect blocks its caller
                // until the device answers or the attempt fails.
                client = new TcpClient(address, port);
                stream = client.GetStream();
                ConfigurationFilesLoader.HasConnected = true;
            }
            catch (SocketException e)
            {
                Debug.LogWarning("No device at " + address + ":" + port + ": " + e.Message);
                ConfigurationFilesLoader.HasConnected = false;
            }
        }

        /// <summary>
        /// Once sent, the leg is shown or hidden and the strip list follows.
        /// </summary>
        public ErrorCode showLegsCommand(int leg, bool show)
        {
            ErrorCode result = Send("showLegs " + leg + " " + show);
            if (result == ErrorCode.Sent)
            {
                // Leg numbers start at 1, so leg 1 maps to Legs[0].
                ConfigurationFilesLoader.FlyPlanLoader_Instance.Legs[leg - 1].LegShown = show;
                ToolPanelScript.Instance.UpdateSelectStripList();
            }
            return result;
        }

        public ErrorCode showAllLegsCommand()
        {
            ErrorCode result = Send("showAllLegs");
            if (result == ErrorCode.Sent)
            {
                foreach (SubFlightPlan subFlightPlan in ConfigurationFilesLoader.FlyPlanLoader_Instance.Legs)
                {
                    subFlightPlan.LegShown = true;
                }
                ToolPanelScript.Instance.UpdateSelectStripList();
            }
            return result;
        }

        public ErrorCode resetLegsCommand(int leg)
        {
            return Send("resetLegs " + leg);
        }

        public ErrorCode resetDefaultBlueLegsCommand()
        {
            return Send("resetDefaultBlueLegs");
        }

        public ErrorCode bringLegsToFrontCommand(int leg)
        {
            return Send("bringLegsToFront " + leg);
        }

        public ErrorCode saveSuspendedPhotographyCommand()
        {
            return Send("saveSuspendedPhotography");
        }

        public ErrorCode resetSuspendedPhotographyCommand()
        {
            return Send("resetSuspendedPhotography");
        }

        public ErrorCode saveSkipPhotoCommand()
        {
            return Send("saveSkipPhoto");
        }

        public ErrorCode resetSkipPhotoCommand()
        {
            return Send("resetSkipPhoto");
        }

        /// <summary>
        /// Tells the device this client leaves, then closes the connection.
        /// </summary>
        public ErrorCode logOffServer()
        {
            ErrorCode result = Send("logOff");
            // The connection is closed after a failed write as well, and is left alone only when
            // not connected, because client may never have been created.
            if (result != ErrorCode.NotConnected)
            {
                client.Close();
                ConfigurationFilesLoader.HasConnected = false;
            }
            return result;
        }

        private ErrorCode Send(string line)
        {
            // The check uses the flag, not client, so nothing is written after logOffServer or a
            // failed Connect.
            if (!ConfigurationFilesLoader.HasConnected)
            {
                Debug.LogWarning("Not connected to the device; not sent: " + line);
                return ErrorCode.NotConnected;
            }
            try
            {
                byte[] data = Encoding.UTF8.GetBytes(line + "\n");
                stream.Write(data, 0, data.Length);
                return ErrorCode.Sent;
            }
            catch (IOException e)
            {
                Debug.LogError("Sending " + line + " failed: " + e.Message);
                return ErrorCode.Failed;
            }
        }

        /// <summary>
        /// Takes what the device has sent without waiting, and applies each whole line.
        /// </summary>
        void Update()
        {
            if (!ConfigurationFilesLoader.HasConnected)
            {
                return;
            }
            // Available counts the bytes readable without blocking, and the buffer is sized to it,
            // so Read never waits on the main thread.
            while (client.Available > 0)
            {
                byte[] buffer = new byte[client.Available];
                int count = stream.Read(buffer, 0, buffer.Length);
                char[] chars = new char[decoder.GetCharCount(buffer, 0, count)];
                decoder.GetChars(buffer, 0, count, chars, 0);
                incoming.Append(chars);
            }
            string text = incoming.ToString();
            int end;
            // For example, if incoming is "end\nrun 3", Apply receives "end" and "run 3" stays in
            // incoming until its newline arrives.
            while ((end = text.IndexOf('\n')) >= 0)
            {
                // Trimming '\r' lets lines that end in "\r\n" give the same name and argument.
                Apply(text.Substring(0, end).TrimEnd('\r'));
                text = text.Substring(end + 1);
            }
            incoming.Clear().Append(text);
        }

        /// <summary>
        /// run STRIP, end, airplane (x,y,z), or
        /// waypoint (x,y,z);showNearest;showSelected;textToNearest;textToSelected;infobar.
        /// </summary>
        private void Apply(string line)
        {
            // The line is split at the first space only, so "run A 1" gives the name "run" and the
            // argument "A 1". A line without a space gets an empty argument.
            int space = line.IndexOf(' ');
            string name = space < 0 ? line : line.Substring(0, space);
            string argument = space < 0 ? string.Empty : line.Substring(space + 1);
            switch (name)
            {
                case "run":
                    ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted = true;
                    // The selected strip is looked up by the strip text that follows "run".
                    ConfigurationFilesLoader.FlyPlanLoader_Instance.SelectedStrip = ConfigurationFilesLoader.FlyPlanLoader_Instance.GetStripByDisplayString(argument);
                    break;
                case "end":
                    ConfigurationFilesLoader.SnapShotInteraction_Instance.IsRunStarted = false;
                    break;
                case "airplane":
                    ConfigurationFilesLoader.AirplaneController_Instance.transform.position = UnityHelper.ParseVector3(argument);
                    break;
                case "waypoint":
                    // The limit of 6 keeps any ';' inside the infobar message. For example,
                    // "(1,2,3);true;false;A;B;x;y" gives parts[5] = "x;y".
                    string[] parts = argument.Split(new char[] { ';' }, 6);
                    WaypointDisplayer.position = UnityHelper.ParseVector3(parts[0]);
                    WaypointDisplayer.showNearest = bool.Parse(parts[1]);
                    WaypointDisplayer.showSelected = bool.Parse(parts[2]);
                    WaypointDisplayer.textToNearestVor = parts[3];
                    WaypointDisplayer.textToSelectedVor = parts[4];
                    WaypointDisplayer.infobar_msg = parts[5];
                    WaypointDisplayer.dataChanged = true;
                    break;
                default:
                    // Unknown lines are only logged, and the lines after them are still applied.
                    Debug.LogWarning("Unknown line from the device, dropped: " + line);
                    break;
            }
        }
    }
}
