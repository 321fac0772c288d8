namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// End release of an element: which degrees of freedom are released (x, y, z, xx, yy, zz)
    /// and the partial-fixity stiffness of each.
    /// </summary>
    public class StructElementRelease
    {
        public bool x, y, z, xx, yy, zz;
        public double Sx, Sy, Sz, Sxx, Syy, Szz;
        public StructElementRelease() { }
        public StructElementRelease(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            this.x = x; this.y = y; this.z = z; this.xx = xx; this.yy = yy; this.zz = zz;
        }
        /// <summary>
        /// Partial-fixity stiffnesses in the order the analysis program takes them.
        /// </summary>
        internal double[] getStiffness()
        {
            return new double[] { Sx, Sy, Sz, Sxx, Syy, Szz };
        }
    }
}
