using System.Collections.Generic;

namespace EvdaVan.MobileSnapSHOT
{
    /// <summary>
    /// One leg of the flight plan: every third strip.
    /// </summary>
    public class SubFlightPlan
    {
        public List<FlyPlanStrip> strips = new List<FlyPlanStrip>();
        private bool legShown = true;

        /// <summary>
        /// Shows or hides the lines of the leg's strips.
        /// </summary>
        public bool LegShown
        {
            get { return legShown; }
            set
            {
                legShown = value;
                foreach (FlyPlanStrip strip in strips)
                {
                    strip.Line.EnableLine(value);
                }
            }
        }
    }
}
