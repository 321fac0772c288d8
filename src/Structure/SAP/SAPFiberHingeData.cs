namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// One fiber of a fiber hinge: its area, its position in local 3 and 2, and its material.
    /// </summary>
    public class SAPFiberHingeData
    {
        public double Area, Coord3, Coord2;
        public string Material = "";

        public SAPFiberHingeData() { }
        public SAPFiberHingeData(double area, double coord3, double coord2)
        {
            Area = area;
            Coord3 = coord3;
            Coord2 = coord2;
        }
        public override string ToString()
        {
            return "Fiber " + Area.ToString(ggBasic.niDOT) + " at " + Coord3.ToString(ggBasic.niDOT) + "," + Coord2.ToString(ggBasic.niDOT) + " " + Material;
        }
    }
}
