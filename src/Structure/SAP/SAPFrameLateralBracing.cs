/*
 * Holds lateral bracing settings for a frame and renders them as one line of text: whether the
 * bracing is uniform, where it is located, two distances, and whether those distances are
 * relative.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPFrameLateralBracing
    {
        public enum BraceLocation
        {
            TOP,
            BOTTOM,
            TOP_BOTTOM, Top = TOP,
        }
        internal bool uniformBracing;
        internal SAPFrameLateralBracing.BraceLocation location;
        public double mDistance1;
        public double mDistance2;
        internal bool relativeDistance;
        public SAPFrameLateralBracing()
        {
        }
        public SAPFrameLateralBracing(bool uniformBracing, SAPFrameLateralBracing.BraceLocation location, double distance1, double distance2, bool relativeDistance)
        {
            this.uniformBracing = uniformBracing;
            this.location = location;
            mDistance1 = distance1;
            mDistance2 = distance2;
            this.relativeDistance = relativeDistance;
        }
        public override string ToString()
        {
            // Parts are joined in a fixed order, with the same table string around each distance.
            // location.ToString() may give either TOP or Top for the first value, since both names
            // share it.
            return (uniformBracing ? StringTable.sgk(4872) : StringTable.sgk(4866)) + location.ToString() + StringTable.sgk(4895) + mDistance1.ToString() + StringTable.sgk(4895) + mDistance2.ToString() + (relativeDistance ? StringTable.sgk(4897) : StringTable.sgk(4891));
        }
    }

}
