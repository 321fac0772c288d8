/*
 * Builds a frame element attribute object from thirteen inputs and returns it, wrapped in
 * GH_BeamAtts, on the single output. SolveInstance first reads the name, end releases, offsets, ID
 * seeds and tolerance, and passes them to the StructCurveElemAtts constructor, with offsets and
 * tolerance multiplied by GGRhino.mScaleFromCAD. It then reads the load unit, because the limits
 * that follow are divided by its force factor. Last, it fills the mesh, limit and line spring
 * fields only when those inputs hold data. The component is hidden from the ribbon and identified
 * by a fixed GUID.
 */
using System;

using Rhino.Geometry;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Ifc;

using GH_IO.Serialization;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// GH Component 
    /// </summary>
    public class fensaNoFrameAttsSS5_OBSOLETE : ggGHCompStructureAttributeFrame
    {
       /// <summary>
       /// Name and description are built from the shared frame label, so they follow any change to
       /// ggCreateFrame.mLabel; the nickname ggFA is the same one the sibling attribute components
       /// use.
       /// </summary>
       public fensaNoFrameAttsSS5_OBSOLETE() : base(ggGH.mPref+ggCreateFrame.mLabel+"Atts", "ggFA", "Create "+ ggCreateFrame.mLabel+" Attributes") { }
      
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.hidden;//hides from ribbon
            }
        }
        
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release input gets its own parameter instance seeded with a default
            // GH_ElemRelease, so an unwired release end still yields a value for start.Value and
            // end.Value.
            ggParamBeamRelease release = new ggParamBeamRelease(); release.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease release2 = new ggParamBeamRelease(); release2.SetPersistentData(new GH_ElemRelease());
            pManager.AddTextParameter("Name", "N", "Name of "+ggCreateFrame.mLabel, GH_ParamAccess.item, "");
            pManager.AddParameter(release, "Release A", "RA", ggCreateFrame.mLabel+" End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(release2, "Release B", "RB", ggCreateFrame.mLabel+" End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", ggCreateFrame.mLabel+" offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", ggCreateFrame.mLabel + " offset end B", GH_ParamAccess.item);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes", GH_ParamAccess.item);
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            pManager.AddGenericParameter("Line Spring", "S", "Assign Line Spring to Frame Element", GH_ParamAccess.item);
            // The default load unit follows the active Rhino document, POUND when it is imperial
            // and NEWTON otherwise, and is stored as the enum's integer value.
            Units.Force forceTypeDefault = isActiveRhinoImperial() ? Units.Force.POUND : Units.Force.NEWTON;
            string[] textForce = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(textForce), GH_ParamAccess.item, (int)forceTypeDefault);
            // Index 9 is the Load Units input added just above, so this index must move if inputs
            // are inserted before it.
            ggGHBasic.setIntParameterWithEnum(pManager[9] as Param_Integer, textForce);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Coincident Node Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // Inputs 0 to 9 are optional; the ID and tolerance inputs after them carry defaults,
            // so unwired they still supply 1, 1 and 0.
            pManager[1].Optional = pManager[0].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel+" Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = ""; GH_Colour gcol = new GH_Colour(System.Drawing.Color.Empty);
            DA.GetData(0, ref name);
            GH_ElemRelease start = new GH_ElemRelease(), end = new GH_ElemRelease();
            DA.GetData(1, ref start);
            DA.GetData(2, ref end);
            Vector3d offsetStart = new Vector3d(), offsetEnd = new Vector3d();
            DA.GetData(3, ref offsetStart);
            DA.GetData(4, ref offsetEnd);
            int lowNodeID = 1, lowFrameID = 1;
            // There is no input for this flag, so the constructor always receives false.
            bool transformStiff = false;
            DA.GetData(10, ref lowNodeID);
            DA.GetData(11, ref lowFrameID);
            double detectTol = 0;
            DA.GetData(12, ref detectTol);
            // Offsets and tolerance are scaled by this factor before storage: with a factor of
            // 0.001, an offset of (250,0,0) is stored as (0.25,0,0) and a tolerance of 10 as 0.01.
            double units = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
            // NaN is only a starting value; a limit is written to val only when its input returns
            // data, so otherwise val keeps whatever its constructor set.
            double compressionLimit = double.NaN;
            double tensionLimit = double.NaN;
            // Stays 1 unless a defined load unit is read, in which case the limits pass through
            // undivided.
            double factorForce = 1;

            StructElem.StructCurveElemAtts val;
            val = new StructElem.StructCurveElemAtts(lowFrameID, name, gcol.Value, transformStiff, lowNodeID, start.Value, end.Value, offsetStart * units, offsetEnd * units, detectTol * units);

            GH_AutoMesh auto = null;
            GH_LineSupport ls = null;
            Units.Force forceLoadText = Units.Force.NEWTON;
            int fForceLoad = 0;
            // The unit must be resolved before the limits below, since they are divided by
            // factorForce; NOT_DEFINED leaves the factor at 1.
            if (DA.GetData(9, ref fForceLoad))
            {
                try { forceLoadText = (Units.Force)fForceLoad; }
                catch (Exception) { }
                if (forceLoadText != Units.Force.NOT_DEFINED)
                    factorForce = Units.getForceUnitFactor(forceLoadText);
            }
            if (DA.GetData(5, ref auto))
                val.mAutoMesh = auto.Value;
            // If getForceUnitFactor returned 1000, a compression input of 5000 would be stored as
            // 5; tension is treated the same way.
            if (DA.GetData(6, ref compressionLimit))
                val.CompressionLimit = compressionLimit / factorForce;
            if (DA.GetData(7, ref tensionLimit))
                val.TensionLimit = tensionLimit / factorForce;
            // auto and ls start null and are dereferenced only when GetData reports data for their
            // inputs.
            if (DA.GetData(8, ref ls))
                val.mLineSpring = ls.Value;
            DA.SetData(0, new GH_BeamAtts(val));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        
        /// <summary>
        /// Grasshopper matches saved definitions to components by this GUID, so changing it would
        /// stop older files from finding this component.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{DA9F6F5F-57BD-4E11-A816-E847799972EF}"); }
        }
        
        protected override System.Drawing.Bitmap Icon
        {
            get { return ggGH.mBeamAtt; }
        }
    }
}
