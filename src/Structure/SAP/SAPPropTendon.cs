/*
 * Writes a tendon property to the analysis model in one call, with its area scaled and the
 * modelling choice encoded as the number the API takes.
 */
using System;
using System.Drawing;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    // Tendon property: its area and whether tendons of it are modelled as loads or as elements.
    public class SAPPropTendon : SAPSect
    {
        internal double mArea;
        internal bool mModelAsLoads;

        public SAPPropTendon(string name, double area, StructMaterial material, bool modelAsLoads, Color color, string notes) : base(0, name, material)
        {
            mArea = area;
            mModelAsLoads = modelAsLoads;
            mColor = color;
            Notes = notes ?? "";
        }
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            double s = options.ScaleFactor;
            // Modelling as loads is sent as 1 and as elements as 2. The area is multiplied by
            // scale squared: 100 at scale 0.01 gives 0.01.
            return sap.PropTendon.SetProp(Name, Material, mModelAsLoads ? 1 : 2, mArea * s * s, DisplayColor.IsEmpty ? -1 : ggBasic.ToRGB(DisplayColor), Notes, Guid == Guid.Empty ? "" : Guid.ToString()) == 0;
        }
    }
}
