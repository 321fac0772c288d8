using System.Collections.Generic;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    public class StructIProperties : StructBaseProperties
    {
        internal double tw, tf, r;
        public StructIProperties(string name, double depth, double width, double webThick, double flangeThick, double rootRadius)
        {
            mName = name;
            mh = depth;
            mb = width;
            tw = webThick;
            tf = flangeThick;
            r = rootRadius;
        }
        internal override double[] Dims { get { return new double[] { mh, mb, tw, tf, r }; } }
        protected override Curve getCurve(bool fillets)
        {
            // Example: depth 300, width 150, web 10 and flange 15 give y = 75, z = 150, w = 5 and
            // zi = 135. The outline runs round the bottom flange, up the web's right face, round
            // the top flange and down the web's left face.
            double y = mb / 2, z = mh / 2, w = tw / 2, zi = z - tf;
            return poly(-y, -z, y, -z, y, -zi, w, -zi, w, zi, y, zi, y, z, -y, z, -y, zi, -w, zi, -w, -zi, -y, -zi);
        }
        internal override IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            // IFC takes the overall width before the depth, and the root radius becomes the
            // profile's fillet radius.
            IfcIShapeProfileDef p = new IfcIShapeProfileDef(d, profileName, mb * scale, mh * scale, tw * scale, tf * scale) { FilletRadius = r * scale };
            entities.Add(p.StepId);
            return p;
        }
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            // Width and flange thickness are passed twice, once for the top flange and once for
            // the bottom.
            return model.PropFrame.SetISection(name, notes, mh * scale, mb * scale, tf * scale, tw * scale, mb * scale, tf * scale, color, GUID, modifiers) == 0;
        }
    }
}
