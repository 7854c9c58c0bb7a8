using UnityEngine;

namespace EvdaVan.MobileSnapSHOT
{
    // stores the vor data
    public class Vor : MonoBehaviour
    {
        /// <summary>
        /// Id is parsed from the first comma field of a VOR line with int.Parse, so values outside
        /// the int range throw even though the field is long.
        /// </summary>
        public long id;
        public Vector3 position;
        public string Name;
    }

}
