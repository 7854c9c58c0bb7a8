using UnityEngine;
using System.Collections.Generic;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// One strip of the flight plan: a line flown from start to end while photos are taken.
    /// </summary>
    public class FlyPlanStrip
    {
        /// <summary>
        /// Height of the flight-plan plane.
        /// </summary>
        public static float Height = 10f;

        public string displayString;
        public bool isSinglePhotoStrip;
        public Vector3 StartPoint;
        public Vector3 EndPoint;
        public VectorObjectExtend Line;
        public List<GameObject> PhotoTicks = new List<GameObject>();
        public GameObject SeqNumber;
        private int originalPhotoCount;
        private int currentPhotoCount;

        public FlyPlanStrip(string displayString, Vector3 startPoint, Vector3 endPoint, int originalPhotoCount, int currentPhotoCount, bool isSinglePhotoStrip)
        {
            this.displayString = displayString;
            StartPoint = startPoint;
            EndPoint = endPoint;
            this.originalPhotoCount = originalPhotoCount;
            this.currentPhotoCount = currentPhotoCount;
            this.isSinglePhotoStrip = isSinglePhotoStrip;
        }

        public int GetOriginalPhotoCount()
        {
            return originalPhotoCount;
        }

        public int GetCurrentPhotoCount()
        {
            return currentPhotoCount;
        }

        /// <summary>
        /// Middle of the strip on the flight-plan plane.
        /// </summary>
        public Vector3 GetFlatCurrentMidPoint()
        {
            Vector3 middle = (StartPoint + EndPoint) * 0.5f;
            return new Vector3(middle.x, Height, middle.z);
        }
    }
}
