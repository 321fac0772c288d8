namespace ZenviNia.Structure
{
    /// <summary>
    /// Fixed degrees of freedom of a node, in the order X, Y, Z, XX, YY, ZZ.
    /// </summary>
    public class StructNodeRestraint
    {
        public bool X, Y, Z, XX, YY, ZZ;
        public StructNodeRestraint() { }
        public StructNodeRestraint(bool x, bool y, bool z, bool xx, bool yy, bool zz)
        {
            X = x; Y = y; Z = z; XX = xx; YY = yy; ZZ = zz;
        }
        /// <summary>
        /// Six characters, 'R' for a restrained and 'F' for a free degree of freedom.
        /// </summary>
        public override string ToString()
        {
            bool[] f = { X, Y, Z, XX, YY, ZZ };
            string s = "";
            foreach (bool b in f)
                s += b ? "R" : "F";
            return s;
        }
    }
}
