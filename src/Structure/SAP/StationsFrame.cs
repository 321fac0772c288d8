namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Output stations of a frame: a maximum spacing, or a minimum number of stations when the
    /// spacing is NaN, and whether stations are added at element intersections and at
    /// concentrated loads.
    /// </summary>
    public class StationsFrame
    {
        internal double MaxSpacing = double.NaN;
        internal int MinStations = 3;
        internal bool IntersectionsWithOtherElements = true;
        internal bool ConcentratedLoadLocations = true;

        public StationsFrame(double maxSpacing, bool intersections, bool concentratedLoads)
        {
            MaxSpacing = maxSpacing;
            IntersectionsWithOtherElements = intersections;
            ConcentratedLoadLocations = concentratedLoads;
        }
        public StationsFrame(int minStations, bool intersections, bool concentratedLoads)
        {
            MinStations = minStations;
            IntersectionsWithOtherElements = intersections;
            ConcentratedLoadLocations = concentratedLoads;
        }
        public override string ToString()
        {
            return "Stations " + (double.IsNaN(MaxSpacing) ? "Min " + MinStations.ToString() : "Spacing " + MaxSpacing.ToString(ggBasic.niDOT));
        }
    }
}
