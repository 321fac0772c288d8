/*
 * Describes a lipped Z-section by depth, flange width, lip length, wall thickness and root and toe
 * radii. It gives the section's outline and an SAP2000 cold-formed Z section.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructZProperties : StructBaseProperties
    {
        internal double Lip, t, RootRadius, ToeRadius;
        public StructZProperties(string name, double depth, double width, double lip, double thickness, double rootRadius, double toeRadius)
        {
            mName = name;
            mh = depth;
            mb = width;
            Lip = lip;
            t = thickness;
            RootRadius = rootRadius;
            ToeRadius = toeRadius;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, Lip, t, RootRadius, ToeRadius }; } }
        protected override Curve getCurve(bool fillets)
        {
            // Top flange to the right, bottom flange to the left, lips turned towards the web.
            double z = mh / 2, w = t / 2, y = mb - w, l = Lip > t ? Lip : t;
            // The web is centred on the origin, so each flange measures mb across, web included.
            // The lip height is held at no less than t so that a short lip cannot fold the
            // outline. For depth 200, width 60, lip 20 and t 2, the lips run from z = ±100 to ±80
            // at y = ±59.
            return poly(-w, -z + t, -y + t, -z + t, -y + t, -z + l, -y, -z + l, -y, -z, w, -z, w, z - t, y - t, z - t, y - t, z - l, y, z - l, y, z, -w, z);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            return model.PropFrame.SetColdZ(name, notes, mh * scale, mb * scale, t * scale, RootRadius * scale, Lip * scale, 90, color, GUID, modifiers) == 0;
        }
    }
}
