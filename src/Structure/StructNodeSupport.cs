namespace ZenviNia.Structure
{
    /// <summary>
    /// Spring stiffness of a node support, in the order X, Y, Z, XX, YY, ZZ.
    /// </summary>
    public class StructNodeSupport
    {
        public double X, Y, Z, XX, YY, ZZ;
        public StructNodeSupport() { }
        public StructNodeSupport(double x, double y, double z, double xx, double yy, double zz)
        {
            X = x; Y = y; Z = z; XX = xx; YY = yy; ZZ = zz;
        }
    }
}
