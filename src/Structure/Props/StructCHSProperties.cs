/*
 * Describes a circular hollow section by its outer diameter and wall thickness. Its outline is an
 * outer ring plus a reversed inner ring. It is written as a pipe to the program and as a hollow
 * circle profile to IFC.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    public class StructCHSProperties : StructBaseProperties
    {
        internal double tw;
        public StructCHSProperties(string name, double diameter, double thickness)
        {
            mName = name;
            // Depth and width both hold the diameter, so bounding-box placement is symmetric.
            mh = mb = diameter;
            tw = thickness;
        }
        internal override double[] Dims { get { return new double[] { mh, tw }; } }
        protected override Curve getCurve(bool fillets) { return ring(mh / 2, fillets, false); }
        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // Arcs are drawn and 64-sided polygons are measured. Example: diameter 100 and wall 10
            // give rings of radius 50 and 40; the reversed inner ring subtracts, leaving an area
            // of about 3.14·(2500 − 1600) ≈ 2820.
            mGeom = calcXSectFromCurve(new List<Curve> { ring(mh / 2, true, false), ring(mh / 2 - tw, true, true) },
                new List<Curve> { ring(mh / 2, false, false), ring(mh / 2 - tw, false, true) }, forceSecCentroid, tol);
        }
        internal override IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            // IFC takes the outer radius, not the diameter, along with the wall thickness.
            IfcCircleHollowProfileDef p = new IfcCircleHollowProfileDef(d, profileName, mh / 2 * scale, tw * scale);
            entities.Add(p.StepId);
            return p;
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // The program takes the outer diameter and the wall thickness.
            return model.PropFrame.SetPipe(name, notes, mh * scale, tw * scale, color, GUID, modifiers) == 0;
        }
    }
}
