/*
 * Describes two equal angles set back to back with a gap between them. It keeps the single-angle
 * dimensions plus the spacing and draws the pair as two mirrored polylines whose properties are
 * computed together. It is written to the program as a double angle.
 */
using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Structure.Props
{
    public class StructAngleDoubleProperties : StructAngleProperties
    {
        internal double Spacing;
        public StructAngleDoubleProperties(string name, double depth, double width, double webThick, double flangeThick, double spacing) : base(name, depth, width, webThick, flangeThick)
        {
            Spacing = spacing;
        }
        /// <summary>
        /// Spacing comes last, matching the order in which Create passes values to the constructor.
        /// </summary>
        internal override double[] Dims { get { return new double[] { mh, mb, tw, tf, Spacing }; } }
        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // Back to back: each angle's vertical leg faces the gap, mirrored about the Z axis.
            double y0 = Spacing / 2, y1 = y0 + mb, z = mh / 2;
            // Example: width 100 and spacing 10 give y0 = 5 and y1 = 105, so the pair spans Y from
            // −105 to 105.
            Curve right = poly(y0, -z, y1, -z, y1, -z + tf, y0 + tw, -z + tf, y0 + tw, z, y0, z);
            Curve left = poly(-y0, -z, -y0, z, -y0 - tw, z, -y0 - tw, -z + tf, -y1, -z + tf, -y1, -z);
            // The sharp polylines serve as both the drawn and the measured outlines, so no fillets
            // are drawn. Both are traced counter-clockwise, so their areas and moments add.
            mGeom = calcXSectFromCurve(new List<Curve> { right, left }, new List<Curve> { right, left }, forceSecCentroid, tol);
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The program takes the overall width: 2·100 + 10 = 210 for the example above.
            return model.PropFrame.SetDblAngle(name, notes, mh * scale, (2 * mb + Spacing) * scale, tf * scale, tw * scale, Spacing * scale, color, GUID, modifiers) == 0;
        }
    }
}
