namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A hinge property assigned to a frame at a distance from its start, relative to the
    /// length or absolute.
    /// </summary>
    public class SAPHingeAssign
    {
        public enum DISTTYPE { RELATIVEDISTANCE, ABSOLUTEDISTANCE }
        internal SAPHinge mHinge = null;
        public DISTTYPE mDistType = DISTTYPE.RELATIVEDISTANCE;
        public double mDistance = 0;

        public SAPHingeAssign() { }
        public SAPHingeAssign(SAPHinge hinge)
        {
            mHinge = hinge;
        }
        public override string ToString()
        {
            return "Hinge " + (mHinge == null ? "" : mHinge.Name) + " at " + mDistance.ToString(ggBasic.niDOT) + " " + mDistType.ToString();
        }
    }
}
