using UnityEngine;
using System.Globalization;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// Converts the device's normalized map coordinates to world positions.
    /// </summary>
    public static class Position
    {
        /// <summary>
        /// World units across the map, which the normalized values run over from 0 to 1.
        /// </summary>
        public const float MapSize = 1000f;

        /// <summary>
        /// Normalized x and z, written with a '.' decimal point, to a world position at height 0.
        /// </summary>
        public static Vector3 NormlizedToVector3(string x, string z)
        {
            return new Vector3(float.Parse(x, CultureInfo.InvariantCulture) * MapSize, 0, float.Parse(z, CultureInfo.InvariantCulture) * MapSize);
        }
    }
}
