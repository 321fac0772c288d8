/*
 * A data holder for a support link at a node: the link name, an axis direction (Z by default), a
 * flag for the negative direction and an angle, set by the constructor or directly.
 */
using SAP2000v1;
using Rhino.Geometry;

namespace ZenviNia.Structure.SAP
{
    public class SAPNodeSupportLink
    {
        public string mLinkName = "";
        public CARTAXIS mDirection = CARTAXIS.Z;
        public bool mNegativeDirc = false;
        public double mAngle = 0d;
        public SAPNodeSupportLink()
        {

        }
        public SAPNodeSupportLink(string linkname, CARTAXIS dirc, bool negativeDirc, double angle)
        {
            this.mLinkName = linkname;
            this.mDirection = dirc;
            this.mAngle = angle;
            this.mNegativeDirc = negativeDirc;
        }
    }
}
