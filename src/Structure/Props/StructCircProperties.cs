/*
 * Describes a solid round section by its diameter. It is drawn as an arc circle, measured as a
 * 64-sided polygon, and written as a circle to the program and to IFC.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    public class StructCircProperties : StructBaseProperties
    {
        public StructCircProperties(string name, double diameter)
        {
            mName = name;
            mh = mb = diameter;
        }
        /// <summary>
        /// One value, so Create needs just the diameter.
        /// </summary>
        internal override double[] Dims { get { return new double[] { mh }; } }
        protected override Curve getCurve(bool fillets) { return ring(mh / 2, fillets, false); }
        internal override IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            // IFC takes the radius: a diameter of 100 at scale 1 gives 50.
            IfcCircleProfileDef p = new IfcCircleProfileDef(d, profileName, mh / 2 * scale);
            entities.Add(p.StepId);
            return p;
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            // The program takes the diameter itself.
            return model.PropFrame.SetCircle(name, notes, mh * opt.ScaleFactor, color, GUID, modifiers) == 0;
        }
    }
}
