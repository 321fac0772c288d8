using Rhino.Geometry;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Global base reaction of a case: forces, moments and the point they are taken about.
    /// </summary>
    public class ResultBaseReaction
    {
        public string mCase = "";
        public double RX, RY, RZ, MX, MY, MZ;
        public Point3d Centre = Point3d.Origin;

        public ResultBaseReaction() { }
        public override string ToString()
        {
            return "Base Reaction (" + mCase + ")";
        }
    }
}
