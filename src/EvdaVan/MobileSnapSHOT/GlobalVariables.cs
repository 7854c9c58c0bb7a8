using System.Collections.Generic;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Values shared by the scripts.
    /// </summary>
    public static class GlobalVariables
    {
        /// <summary>
        /// The VORs on the map, published by VorManagerScript.
        /// </summary>
        public static List<Vor> vorPositions = new List<Vor>();
    }
}
