/*
 * Describes a tee whose web thickness differs at the flange and at the tip. It gives the section's
 * outline and an SAP2000 tee section.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructTapTeeProperties : StructBaseProperties
    {
        internal double twTop, twBottom, tf;
        public StructTapTeeProperties(string name, double depth, double width, double topWebThick, double bottomWebThick, double flangeThick)
        {
            mName = name;
            mh = depth;
            mb = width;
            twTop = topWebThick;
            twBottom = bottomWebThick;
            tf = flangeThick;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, twTop, twBottom, tf }; } }
        protected override Curve getCurve(bool fillets)
        {
            double y = mb / 2, z = mh / 2, wt = twTop / 2, wb = twBottom / 2, zi = z - tf;
            // The eight corners start at the bottom of the web and run counter-clockwise. For
            // depth 300, width 150, webs 8 and 12 and flange 10, the web's half-width narrows from
            // 6 at z = -150 to 4 at the underside of the flange, z = 140.
            return poly(-wb, -z, wb, -z, wt, zi, y, zi, y, z, -y, z, -y, zi, -wt, zi);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The web thickness passed to SAP2000 is the one at the flange.
            return model.PropFrame.SetTee(name, notes, mh * scale, mb * scale, tf * scale, twTop * scale, color, GUID, modifiers) == 0;
        }
    }
}
