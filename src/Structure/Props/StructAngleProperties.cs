/*
 * Describes a single angle by its depth, width and two leg thicknesses. It is traced as one
 * polyline that is both drawn and measured, and it is written to the program as an angle section.
 */
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructAngleProperties : StructBaseProperties
    {
        internal double tw, tf;
        public StructAngleProperties(string name, double depth, double width, double webThick, double flangeThick)
        {
            mName = name;
            mh = depth;
            mb = width;
            tw = webThick;
            tf = flangeThick;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, tw, tf }; } }
        /// <summary>
        /// The fillets flag is not read, so the drawn and measured outlines are the same. The
        /// outline's box is centred on the origin but its centroid is not; generation with
        /// forceSecCentroid moves it there.
        /// </summary>
        protected override Curve getCurve(bool fillets)
        {
            // The vertical leg is on the left and the horizontal leg at the bottom.
            double y = mb / 2, z = mh / 2;
            return poly(-y, -z, y, -z, y, -z + tf, -y + tw, -z + tf, -y + tw, z, -y, z);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The program takes the flange thickness before the web thickness.
            return model.PropFrame.SetAngle(name, notes, mh * scale, mb * scale, tf * scale, tw * scale, color, GUID, modifiers) == 0;
        }
    }
}
