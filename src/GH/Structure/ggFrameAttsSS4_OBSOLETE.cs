/*
 * Builds frame element attributes from eleven inputs and returns them as GH_BeamAtts.
 * SolveInstance reads inputs with a running index and constructs StructCurveElemAtts from the
 * first eight, with offsets and tolerance scaled by GGRhino.mScaleFromCAD. It then sets
 * compression, tension and auto mesh only when those inputs hold data. The force factor for the
 * limits comes from StructureAnalysisModel.setFactors applied to pelnoVan.Units, not from an input
 * on the component, and it is computed before the limits are read. The component is hidden from
 * the ribbon and located by its fixed GUID.
 */
using System;

using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component 
    /// </summary>
    public class ggFrameAttsSS4_OBSOLETE : ggGHCompStructureAttributeFrame
    {
       public ggFrameAttsSS4_OBSOLETE() : base(ggGH.mPref+ggCreateFrame.mLabel+"Atts", "ggFA", "Create "+ ggCreateFrame.mLabel+" Attributes") { }
      
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;//hides from ribbon
            }
        }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Seeding both release parameters with a default GH_ElemRelease lets either end stay
            // unwired.
            ggParamBeamRelease release = new ggParamBeamRelease(); release.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease release2 = new ggParamBeamRelease(); release2.SetPersistentData(new GH_ElemRelease());
            pManager.AddTextParameter("Name", "N", "Name of "+ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddParameter(release, "Release A", "RA", ggCreateFrame.mLabel+" End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(release2, "Release B", "RB", ggCreateFrame.mLabel+" End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", ggCreateFrame.mLabel+" offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", ggCreateFrame.mLabel + " offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item,1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item,0);
            // Compression, Tension and AutoMesh follow the tolerance, so the running index in
            // SolveInstance reaches them as 8, 9 and 10.
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes", GH_ParamAccess.item);
            // Offsets, Low Node ID and the last three inputs are optional; Name and the release
            // inputs already carry defaults or persistent data.
            pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel+" Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = ""; GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);
            // Each read advances index, so the read order must mirror RegisterInputParams exactly.
            int index = 0;
            DA.GetData(index++, ref name);
            GH_ElemRelease start = new GH_ElemRelease(), end = new GH_ElemRelease();
            DA.GetData(index++, ref start);
            DA.GetData(index++, ref end);
            Vector3d offsetStart = new Vector3d(), offsetEnd = new Vector3d();
            DA.GetData(index++, ref offsetStart);
            DA.GetData(index++, ref offsetEnd);
            int lowNodeID = 1, lowFrameID = 1;
            bool transformStiff = false;
            DA.GetData(index++, ref lowNodeID);
            DA.GetData(index++, ref lowFrameID);
            double detectTol = 0;
            DA.GetData(index++, ref detectTol);
            // Scaling example: with a factor of 0.001, a tolerance of 20 is stored as 0.02 and an
            // offset of (100,0,0) as (0.1,0,0).
            double units = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            double compressionLimit = double.NaN;
            double tensionLimit = double.NaN;
            // Both factors are out arguments of setFactors below, so these starting values are
            // always replaced.
            double factorForce = 1, factorLength = 1;

            StructElem.StructCurveElemAtts val;
            val = new StructElem.StructCurveElemAtts(lowFrameID, name, gcol.Value, transformStiff,lowNodeID, start.Value, end.Value, offsetStart * units, offsetEnd * units, detectTol * units);

            GH_AutoMesh auto = null;
            // Must run before the limits are read, since both limits are divided by factorForce;
            // with a factor of 2, a tension input of 10 is stored as 5.
            ZenviNia.Structure.StructureAnalysisModel.setFactors(pelnoVan.Units, out factorForce, out factorLength);
            if (DA.GetData(index++, ref compressionLimit))
                val.CompressionLimit = compressionLimit / factorForce;
            if (DA.GetData(index++, ref tensionLimit))
                val.TensionLimit = tensionLimit / factorForce;
            // auto stays null unless input 10 has data, and only then is its Value copied.
            if (DA.GetData(index++, ref auto))
                val.mAutoMesh = auto.Value;
            DA.SetData(0, new GH_BeamAtts(val));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        
        public override Guid ComponentGuid
        {
            // Saved definitions find this component through this GUID, so it has to stay fixed.
            get { return new Guid("{6AC5EDC7-5280-4A1D-88B6-6CE962F69175}"); }
        }
        
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
}
