using System.Collections.Generic;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// A class representing a TCP command.
    /// </summary>
    public class Command
    {
        private int id;
        /// <summary>
        /// Error code this command ended with.
        /// </summary>
        private TcpInteraction.ErrorCode errorCode;
        /// <summary>
        /// Text responses the device sent back for this command.
        /// </summary>
        private List<string> responses;
    }
}
