/*
 * Describes a solid rectangle by depth and width. From these it builds a centred outline, an IFC
 * rectangle profile and an SAP2000 rectangular section, and each exporter scales the lengths by
 * its factor.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    public class StructRectProperties : StructBaseProperties
    {
        public StructRectProperties(string name, double depth, double width)
        {
            mName = name;
            mh = depth;
            mb = width;
        }
        internal override double[] Dims { get { return new double[] { mh, mb }; } }
        protected override Curve getCurve(bool fillets)
        {
            // The corners run counter-clockwise from the bottom left, with width along the first
            // coordinate and depth along the second. The fillets flag makes no difference to this
            // outline.
            return poly(-mb / 2, -mh / 2, mb / 2, -mh / 2, mb / 2, mh / 2, -mb / 2, mh / 2);
        }
        internal override IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            // The IFC profile takes width first and depth second, while the SAP2000 call below
            // takes depth first.
            IfcRectangleProfileDef p = new IfcRectangleProfileDef(d, profileName, mb * scale, mh * scale);
            entities.Add(p.StepId);
            return p;
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            return model.PropFrame.SetRectangle(name, notes, mh * scale, mb * scale, color, GUID, modifiers) == 0;
        }
    }
}
