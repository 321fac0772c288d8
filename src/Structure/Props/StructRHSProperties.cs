/*
 * Describes a rectangular hollow section by its outer depth and width and its web and flange wall
 * thicknesses. From these it builds a centred outline, an IFC hollow rectangle profile and an
 * SAP2000 tube section. The solid section geometry is the outline from getCurve with an inner
 * rectangle taken away, and both exporters scale every length by the factor they are given.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    public class StructRHSProperties : StructBaseProperties
    {
        internal double tw, tf;
        internal double r = double.NaN;
        internal double FlangeOrientation = 0, WebOrientation = 0;
        public StructRHSProperties(string name, double depth, double width, double webThick, double flangeThick)
        {
            mName = name;
            mh = depth;
            mb = width;
            tw = webThick;
            tf = flangeThick;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, tw, tf }; } }
        protected override Curve getCurve(bool fillets)
        {
            return poly(-mb / 2, -mh / 2, mb / 2, -mh / 2, mb / 2, mh / 2, -mb / 2, mh / 2);
        }
        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // The inner outline runs the other way round, so it counts as a hole.
            double y = mb / 2 - tw, z = mh / 2 - tf;
            // The inner rectangle is inset by the web thickness at the sides and by the flange
            // thickness at top and bottom. For depth 200, width 100, tw 5 and tf 8 it is 90 wide
            // by 184 deep.
            Curve hole = poly(-y, -z, -y, z, y, z, y, -z);
            mGeom = calcXSectFromCurve(new List<Curve> { getCurve(true), hole }, new List<Curve> { getCurve(false), hole }, forceSecCentroid, tol);
        }
        // IFC gives a hollow rectangle one wall thickness: the flanges'.
        internal override IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            IfcRectangleHollowProfileDef p = new IfcRectangleHollowProfileDef(d, profileName, mb * scale, mh * scale, tf * scale);
            entities.Add(p.StepId);
            return p;
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // Success means the SAP2000 call returned 0. Depth, width, flange thickness and web
            // thickness are passed in that order.
            return model.PropFrame.SetTube(name, notes, mh * scale, mb * scale, tf * scale, tw * scale, color, GUID, modifiers) == 0;
        }
    }
}
