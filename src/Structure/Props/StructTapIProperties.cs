/*
 * Describes an I-section whose flange widths, flange thicknesses and web thickness differ between
 * top and bottom. It gives the section's outline and an SAP2000 I-section.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructTapIProperties : StructBaseProperties
    {
        internal double bBottom, twTop, twBottom, tfTop, tfBottom;
        public StructTapIProperties(string name, double depth, double topWidth, double bottomWidth, double topWebThick, double bottomWebThick, double topFlangeThick, double bottomFlangeThick)
        {
            mName = name;
            mh = depth;
            mb = topWidth;
            bBottom = bottomWidth;
            twTop = topWebThick;
            twBottom = bottomWebThick;
            tfTop = topFlangeThick;
            tfBottom = bottomFlangeThick;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, bBottom, twTop, twBottom, tfTop, tfBottom }; } }
        protected override Curve getCurve(bool fillets)
        {
            // The outline is centred at mid-depth, and its web tapers in a straight line between
            // the inner flange faces. For depth 400, top and bottom widths 200 and 300, webs 10
            // and 14 and flanges 15 and 20, the web's half-width goes from 7 at z = -180 to 5 at z
            // = 185.
            double yt = mb / 2, yb = bBottom / 2, z = mh / 2, wt = twTop / 2, wb = twBottom / 2, zt = z - tfTop, zb = -z + tfBottom;
            return poly(-yb, -z, yb, -z, yb, zb, wb, zb, wt, zt, yt, zt, yt, z, -yt, z, -yt, zt, -wt, zt, -wb, zb, -yb, zb);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // SAP2000 receives the top flange and top web thickness, then the bottom width and
            // bottom flange thickness.
            return model.PropFrame.SetISection(name, notes, mh * scale, mb * scale, tfTop * scale, twTop * scale, bBottom * scale, tfBottom * scale, color, GUID, modifiers) == 0;
        }
    }
}
