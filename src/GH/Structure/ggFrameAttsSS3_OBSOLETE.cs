/*
 * Builds frame element attributes from eight inputs and returns them, wrapped in GH_BeamAtts, on
 * output 0. SolveInstance reads the inputs with a running index, so the reads must stay in the
 * same order as the registrations. Offsets and the coincidence tolerance are multiplied by
 * GGRhino.mScaleFromCAD before they reach StructCurveElemAtts. The colour passed is Color.Empty
 * and stiffness transformation is false. No force limits, mesh or spring are set. The component is
 * hidden from the ribbon and found in saved files by its GUID.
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
    public class ggFrameAttsSS3_OBSOLETE : ggGHCompStructureAttributeFrame
    {
       public ggFrameAttsSS3_OBSOLETE() : base(ggGH.mPref+ggCreateFrame.mLabel+"Atts", "ggFA", "Create "+ ggCreateFrame.mLabel+" Attributes") { }
      
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;//hides from ribbon
            }
        }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release input has its own parameter seeded with a default GH_ElemRelease, so an
            // empty end still delivers a release value.
            ggParamBeamRelease release = new ggParamBeamRelease(); release.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease release2 = new ggParamBeamRelease(); release2.SetPersistentData(new GH_ElemRelease());
            pManager.AddTextParameter("Name", "N", "Name of "+ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddParameter(release, "ReleaseA", "RA", ggCreateFrame.mLabel+" End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(release2, "ReleaseB", "RB", ggCreateFrame.mLabel+" End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetA", "OA", ggCreateFrame.mLabel+" offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("OffsetB", "OB", ggCreateFrame.mLabel + " offset end B", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item,1);
            // This input fills lowFrameID in SolveInstance; only its label speaks of beams.
            pManager.AddIntegerParameter("Low Beam ID", "BID", "Generated beam id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item,0);
            // Inputs 0 to 5 are optional; the last two carry defaults of 1 and 0.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel+"Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = ""; GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);
            // index advances after every read, giving 0 through 7 in registration order, so
            // inserting an input shifts every later read.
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
            // With a factor of 0.001, an offset of (0,300,0) reaches the constructor as (0,0.3,0)
            // and a tolerance of 5 as 0.005.
            double units = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;

            // Built in one step because no field is set afterwards; the wrapper goes straight to
            // output 0.
            GH_BeamAtts val = new GH_BeamAtts(new StructElem.StructCurveElemAtts(lowFrameID, name, gcol.Value, transformStiff,lowNodeID, start.Value, end.Value, offsetStart * units, offsetEnd * units, detectTol * units));
            
            DA.SetData(0, val);
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        
        public override Guid ComponentGuid
        {
            // Grasshopper ties saved definitions to this GUID, so it must not change.
            get { return new Guid("{7C3B58EF-FA1A-4552-9849-A0B4E00F60F1}"); }
        }
        
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
}
