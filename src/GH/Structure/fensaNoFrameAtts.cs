/*
 * Two Grasshopper components that collect frame element attributes from their inputs and output
 * one GH_BeamAtts wrapping a StructCurveElemAtts. These attributes are end releases, end offsets,
 * transform flags, meshing, property modifier, design procedure, axial limits, springs, bracing,
 * hinges, load units, ID seeds and node tolerance. SolveInstance first builds the attribute object
 * from the releases, offsets, ID seeds and tolerance. It then reads the load units, because the
 * compression and tension limits are divided by that unit factor. Each other optional input
 * overwrites its field only when GetData succeeds. The hidden second class repeats the first
 * without the Stations input and under its own GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure;
using ZenviNia.GGRhino;

using Grasshopper.Kernel.Parameters;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current frame attributes component; the input indices read in SolveInstance (0 to 18) depend
    /// on the exact order in which RegisterInputParams adds the parameters.
    /// </summary>
    public class fensaNoFrameAtts : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// The component name is ggGH.mPref, then ggCreateFrame.mLabel, then "Atts", with nickname
        /// ggFA; the obsolete class below uses the same name and nickname.
        /// </summary>
        public fensaNoFrameAtts()
          : base(ggGH.mPref +  ggCreateFrame.mLabel + "Atts", "ggFA", "Create Frame Attributes") { }
        /// <summary>
        /// Quarternary exposure places the component in the fourth group of its toolbar panel.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.quarternary;
        /// <summary>
        /// Parameters are added in index order 0 to 18, and pManager[8], pManager[14] and the
        /// Optional list refer to those positions, so inserting or reordering a parameter means
        /// updating them and every DA index in SolveInstance.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Persistent data gives each release input a default GH_ElemRelease, so the input
            // still has a value when nothing is wired to it.
            ggParamBeamRelease brA = new ggParamBeamRelease();
            brA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease brB = new ggParamBeamRelease();
            brB.SetPersistentData(new GH_ElemRelease());
            _ = pManager.AddParameter(brA, "Release A", "RA", ggGH.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            _ = pManager.AddParameter(brB, "Release B", "RB", ggGH.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            _ = pManager.AddVectorParameter("Offset A", "OA", ggGH.mLabelBeam + " offset end A", GH_ParamAccess.item);
            _ = pManager.AddVectorParameter("Offset B", "OB", ggGH.mLabelBeam + " offset end B", GH_ParamAccess.item);
            _ = pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item, false);
            _ = pManager.AddBooleanParameter("Transform Area Loads", "L", "Transform Area Loads onto frame", GH_ParamAccess.item, true);
            _ = pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes.", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            // The design procedure enum names are used both to build the input description and to
            // configure the integer parameter for that enum.
            string[] names = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE));
            _ = pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0);
            // Index 8 is the Design Procedure parameter just added, as the ninth parameter; the
            // cast to Param_Integer relies on that position.
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, names);
            _ = pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            _ = pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Lateral Bracing", "B", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.list);
            _ = pManager.AddGenericParameter("Hinge Assignments", "H", "Frame Element Hinge Assignments", GH_ParamAccess.list);
            // The default load unit is inch when isActiveRhinoImperial returns true and N
            // otherwise, and that enum value is stored as the integer default of input 14.
            Units.Force lu = isActiveRhinoImperial() ? Units.Force.inch : Units.Force.N;
            names = Enum.GetNames(typeof(Units.Force));
            _ = pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)lu);
            // Index 14 is the Load Units parameter added just above.
            ggGHBasic.setIntParameterWithEnum(pManager[14] as Param_Integer, names);
            
            // Inputs 15 and 16 both default to 1; SolveInstance passes them to the attribute
            // constructor as the node offset and the starting frame number.
            _ = pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            _ = pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            _ = pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            _ = pManager.AddGenericParameter("Stations", "S", "Frame Stations", GH_ParamAccess.item);

            // Inputs 4, 5 and 14 to 17 are not marked optional but carry registered defaults, so
            // they still yield a value when unconnected.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional =  pManager[6].Optional = pManager[7].Optional
                = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = pManager[18].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            _ = pManager.AddGenericParameter(ggCreateFrame.mLabel + " Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }
        /// <summary>
        /// Builds one attribute object per solve, with the required-ish values first, then optional
        /// overrides, then writes it to output 0.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The part designation and colour are fixed here and are not read from any input.
            string partDesignation = "";
            GH_Colour gh_GH_Colour = new GH_Colour(System.Drawing.Color.Empty);
            // These local defaults match the registered defaults of inputs 4 and 5.
            bool transformFrameStiff = false, transformAreaLoads = true;
            GH_ElemRelease A = new GH_ElemRelease(), B = new GH_ElemRelease();
            // The GetData result is ignored, so A and B keep a new GH_ElemRelease if the read
            // fails.
            DA.GetData(0, ref A);
            DA.GetData(1, ref B);
            Rhino.Geometry.Vector3d A_v, B_v;
            A_v = new Rhino.Geometry.Vector3d();
            B_v = new Rhino.Geometry.Vector3d();
            // Unread offsets stay as zero vectors.
            DA.GetData(2, ref A_v);
            DA.GetData(3, ref B_v);
            int nodeOffset = 1, brepStart = 1;
            // Node creation is never forced from this component; forceNewNodes is always false.
            bool forceNewNodes = false;
            DA.GetData(15, ref nodeOffset);
            DA.GetData(16, ref brepStart);
            double tol = 0;
            DA.GetData(17, ref tol);
            // Offsets and tolerance are converted by this scale; for example, if mScaleFromCAD
            // were 0.001, an offset of (0,0,250) would become (0,0,0.25).
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            // These NaN values are only placeholders, because the limits are assigned to att only
            // after a successful read.
            double compressionLimit = double.NaN, tensionLimit = double.NaN;
            double unitFactor = 1;
            // The constructor takes brepStart (Low Frame ID) before nodeOffset (Low Node ID), and
            // the scaled offsets and tolerance; later steps only overwrite fields of this object.
            ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts att = new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(brepStart, partDesignation, gh_GH_Colour.Value, forceNewNodes,  nodeOffset, A.Value, B.Value, A_v * scale, B_v * scale, tol * scale);

            GH_AutoMesh ahx = null;
            GH_LineSupport gsx = null;
            Units.Force forceUnits = Units.Force.N;
            int iforceUnits = 0;
            // Load units must be resolved before inputs 9 and 10 so that the limits can use
            // unitFactor.
            if (DA.GetData(14, ref iforceUnits))
            {
                try
                {
                    forceUnits = (Units.Force)iforceUnits;
                }
                catch (Exception) { }
                // For unitless the factor stays at 1, so the limits pass through unchanged.
                if (forceUnits != Units.Force.unitless)
                    unitFactor = Units.getForceUnitFactor(forceUnits);
            }

            // Each flag is copied into att only when its input delivers data, otherwise the value
            // the constructor set is kept.
            if (DA.GetData(4, ref transformFrameStiff))
                att.mTransformFrameStiff = transformFrameStiff;
            if (DA.GetData(5, ref transformAreaLoads))
                att.mTransformAreaLoads = transformAreaLoads;
            // ahx stays null unless GetData succeeds, so .Value is read only for a connected
            // input.
            if (DA.GetData(6, ref ahx))
                att.mAutoMesh = ahx.Value;
            GH_PropSecMod gh_PropSecMod = new GH_PropSecMod();
            if (DA.GetData(7, ref gh_PropSecMod))
                att.mPropertyModifier = gh_PropSecMod.Value;

            // With no design procedure input, att.mDesignProcedure keeps its constructor value,
            // and dp's Default is not written to it.
            int id = 0;
            ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE dp = ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE.Default;
            if (DA.GetData(8, ref id))
            {
                try
                {
                    dp = (ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE)id;
                    att.mDesignProcedure = dp;
                }
                catch (Exception) { }
            }
            // Limits are divided by the unit factor; for example, with a factor of 1000 an input
            // of 50 is stored as 0.05.
            if (DA.GetData(9, ref compressionLimit))
                att.CompressionLimit = compressionLimit / unitFactor;
            if (DA.GetData(10, ref tensionLimit))
                att.TensionLimit = tensionLimit / unitFactor;

            if (DA.GetData(11, ref gsx))
                att.mLineSpring = gsx.Value;

            List<GH_LateralBracing> atts = new List<GH_LateralBracing>();
            // Bracing and hinges are appended to the lists already held by att, and an empty input
            // list adds nothing.
            if (DA.GetDataList(12, atts) && atts.Count > 0)
                att.mBracing.AddRange(atts.Select(x => x.Value));

            List<GH_HingeAssign> ghHinges = new List<GH_HingeAssign>();
            if (DA.GetDataList(13,  ghHinges) && ghHinges.Count > 0)
                att.mHingeAssignments.AddRange(ghHinges.Select(x=>x.Value));
            GH_FrameStations gh_Stations = null;
            // Stations is input 18, the only one that the obsolete class lacks.
            if (DA.GetData(18, ref gh_Stations))
                att.mFrameStations = gh_Stations.Value;
            // The finished attribute object is wrapped in GH_BeamAtts as the single output item.
            DA.SetData(0, new GH_BeamAtts(att));
        }

        /// <summary>
        /// Serialization is left entirely to the base class.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// This GUID identifies the component in saved definitions, so changing it detaches
        /// existing instances.
        /// </summary>
        public override Guid ComponentGuid => new Guid("abfe01b8-68ef-421c-8db4-56eff705babd");

        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;

    }
    /// <summary>
    /// Older version of the same component without the Stations input, so its inputs stop at index
    /// 17.
    /// </summary>
    public class fensaNoFrameAtts9_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        public fensaNoFrameAtts9_OBSOLETE()
          : base(ggGH.mPref + ggCreateFrame.mLabel + "Atts", "ggFA", "Create Frame Attributes") { }
        /// <summary>
        /// Hidden exposure keeps it off the toolbar while still letting saved definitions that
        /// contain it load.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ggParamBeamRelease brA = new ggParamBeamRelease();
            brA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease brB = new ggParamBeamRelease();
            brB.SetPersistentData(new GH_ElemRelease());
            _ = pManager.AddParameter(brA, "Release A", "RA", ggGH.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            _ = pManager.AddParameter(brB, "Release B", "RB", ggGH.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            _ = pManager.AddVectorParameter("Offset A", "OA", ggGH.mLabelBeam + " offset end A", GH_ParamAccess.item);
            _ = pManager.AddVectorParameter("Offset B", "OB", ggGH.mLabelBeam + " offset end B", GH_ParamAccess.item);
            _ = pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item, false);
            _ = pManager.AddBooleanParameter("Transform Area Loads", "L", "Transform Area Loads onto frame", GH_ParamAccess.item, true);
            _ = pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes.", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE));
            // Unlike the current class, the description here does not append the summarized enum
            // names.
            _ = pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element", GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Param_Integer, names);
            _ = pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            _ = pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            _ = pManager.AddGenericParameter("Lateral Bracing", "B", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.list);
            _ = pManager.AddGenericParameter("Hinge Assignments", "H", "Frame Element Hinge Assignments", GH_ParamAccess.list);
            Units.Force lu = isActiveRhinoImperial() ? Units.Force.inch : Units.Force.N;
            names = Enum.GetNames(typeof(Units.Force));
            _ = pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)lu);
            ggGHBasic.setIntParameterWithEnum(pManager[14] as Param_Integer, names);

            _ = pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            _ = pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            _ = pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);

            // Same optional inputs as the current class, except that there is no index 18.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[6].Optional = pManager[7].Optional
                = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = pManager[13].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            _ = pManager.AddGenericParameter(ggCreateFrame.mLabel + " Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }
        /// <summary>
        /// Same steps as the current SolveInstance, except that no frame stations are read.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string partDesignation = "";
            GH_Colour gh_GH_Colour = new GH_Colour(System.Drawing.Color.Empty);
            bool transformFrameStiff = false, transformAreaLoads = true;
            GH_ElemRelease A = new GH_ElemRelease(), B = new GH_ElemRelease();
            DA.GetData(0, ref A);
            DA.GetData(1, ref B);
            Rhino.Geometry.Vector3d A_v, B_v;
            A_v = new Rhino.Geometry.Vector3d();
            B_v = new Rhino.Geometry.Vector3d();
            DA.GetData(2, ref A_v);
            DA.GetData(3, ref B_v);
            int nodeOffset = 1, brepStart = 1;
            bool forceNewNodes = false;
            DA.GetData(15, ref nodeOffset);
            DA.GetData(16, ref brepStart);
            double tol = 0;
            DA.GetData(17, ref tol);
            double scale = GGRhino.GGRhino.mScaleFromCAD;
            double compressionLimit = double.NaN, tensionLimit = double.NaN;
            double unitFactor = 1;
            // Constructor arguments and scaling match the current class, so both versions produce
            // the same attributes for the same inputs.
            ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts att = new ZenviNia.Structure.Elements.StructElem.StructCurveElemAtts(brepStart, partDesignation, gh_GH_Colour.Value, forceNewNodes, nodeOffset, A.Value, B.Value, A_v * scale, B_v * scale, tol * scale);

            GH_AutoMesh ahx = null;
            GH_LineSupport gsx = null;
            Units.Force forceUnits = Units.Force.N;
            int iforceUnits = 0;
            // Load units are read before the limits, for the same reason as in the current class.
            if (DA.GetData(14, ref iforceUnits))
            {
                try
                {
                    forceUnits = (Units.Force)iforceUnits;
                }
                catch (Exception) { }
                if (forceUnits != Units.Force.unitless)
                    unitFactor = Units.getForceUnitFactor(forceUnits);
            }

            if (DA.GetData(4, ref transformFrameStiff))
                att.mTransformFrameStiff = transformFrameStiff;
            if (DA.GetData(5, ref transformAreaLoads))
                att.mTransformAreaLoads = transformAreaLoads;
            if (DA.GetData(6, ref ahx))
                att.mAutoMesh = ahx.Value;
            GH_PropSecMod gh_PropSecMod = new GH_PropSecMod();
            if (DA.GetData(7, ref gh_PropSecMod))
                att.mPropertyModifier = gh_PropSecMod.Value;

            int id = 0;
            ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE dp = ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE.Default;
            if (DA.GetData(8, ref id))
            {
                try
                {
                    dp = (ZenviNia.Structure.SAP.SAPElem.DESIGNPROCEDURE)id;
                    att.mDesignProcedure = dp;
                }
                catch (Exception) { }
            }
            // The limits are divided by the same unit factor as in the current class.
            if (DA.GetData(9, ref compressionLimit))
                att.CompressionLimit = compressionLimit / unitFactor;
            if (DA.GetData(10, ref tensionLimit))
                att.TensionLimit = tensionLimit / unitFactor;

            if (DA.GetData(11, ref gsx))
                att.mLineSpring = gsx.Value;

            List<GH_LateralBracing> atts = new List<GH_LateralBracing>();
            if (DA.GetDataList(12, atts) && atts.Count > 0)
                att.mBracing.AddRange(atts.Select(x => x.Value));

            List<GH_HingeAssign> ghHinges = new List<GH_HingeAssign>();
            if (DA.GetDataList(13, ghHinges) && ghHinges.Count > 0)
                att.mHingeAssignments.AddRange(ghHinges.Select(x => x.Value));
            // Outputs the attribute object in the same GH_BeamAtts wrapper as the current class.
            DA.SetData(0, new GH_BeamAtts(att));
        }

        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// A GUID distinct from the current class keeps both component types loadable side by side.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{BFE251C6-F2DD-41C3-BABC-009732F428E2}");

        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;

    }
}
