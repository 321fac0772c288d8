/*
 * Builds a frame element attribute bundle from Grasshopper inputs and emits it as one GH_BeamAtts
 * item. RegisterInputParams registers sixteen inputs in a fixed order, and SolveInstance reads
 * them back by the same indices, so the two lists must stay in step. SolveInstance first
 * constructs a StructCurveElemAtts from the releases, offsets, ID inputs and detection tolerance,
 * scaling lengths by GGRhino.mScaleFromCAD. It then writes each remaining setting onto it only
 * when its input supplied data, and divides the force limits by the chosen load unit's factor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using System.Windows.Forms;
using Rhino.Geometry;
using ZenviNia.GH;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;
using ZenviNia.Structure.SAP;
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using Grasshopper.GUI;
using static ZenviNia.Structure.SAP.SAPElem;
using GH_IO.Types;
using Grasshopper.GUI.Canvas;

namespace ZenviNia.GH.Structure
{
    public class fensaNoFrameAtts7_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// Display name, nickname "ggFA" and description go to the shared frame-attribute base
        /// class; the other obsolete variant in this folder uses the same nickname.
        /// </summary>
        public fensaNoFrameAtts7_OBSOLETE() : base(ggGH.mPref + ggCreateFrame.mLabel + "Atts", "ggFA", "Create Frame Attributes") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while definitions that already
        /// contain it can still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each release parameter gets a default GH_ElemRelease as persistent data, so an
            // unconnected release input still yields a value for SolveInstance.
            ggParamBeamRelease relA = new ggParamBeamRelease();
            relA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease relB = new ggParamBeamRelease();
            relB.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(relA, "Release A", "RA", ggGH.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(relB, "Release B", "RB", ggGH.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", ggGH.mLabelBeam + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", ggGH.mLabelBeam + " offset end B", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes. XXXX Not Enabled in ETABS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPElem.DESIGNPROCEDURE));
            pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element", GH_ParamAccess.item, (int)0);
            // pManager[7] is the Design Procedure input just added; this index, like pManager[12]
            // below, must move if an input is inserted earlier in the list.
            ggGHBasic.setIntParameterWithEnum(pManager[7] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Hinge Assignments", "H", "Frame Element Hinge Assignments", GH_ParamAccess.list);
            // The default load unit follows the active Rhino document: pounds when it is imperial,
            // newtons otherwise.
            Units.Force forceUnit = isActiveRhinoImperial() ? Units.Force.lb : Units.Force.N;
            names = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)forceUnit);
            ggGHBasic.setIntParameterWithEnum(pManager[12] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // Inputs 4 and 12 to 15 are left required, and each of them was registered with a
            // default value.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel + " Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Layer, colour and the ID flag are not inputs: each solve passes an empty layer name,
            // Color.Empty and false to the constructor.
            string layerSub = "";
            GH_Colour col_ = new GH_Colour(Color.Empty);
            bool active = false;
            GH_ElemRelease relA = new GH_ElemRelease();
            GH_ElemRelease relB = new GH_ElemRelease();
            DA.GetData(0, ref relA);
            DA.GetData(1, ref relB);
            Vector3d locA = new Vector3d(), locB = new Vector3d();
            DA.GetData(2, ref locA);
            DA.GetData(3, ref locB);
            int prop = 1;
            int ids = 1;
            bool id_ = false;
            // Index 13 (Low Node ID) fills ids and index 14 (Low Frame ID) fills prop, matching
            // their argument positions in the StructCurveElemAtts constructor.
            DA.GetData(13, ref ids);
            DA.GetData(14, ref prop);
            double detectTolerance = 0;
            DA.GetData(15, ref detectTolerance);
            // Offsets and the tolerance are multiplied by this factor before storage; with a
            // factor of 0.001, an offset of (500,0,0) becomes (0.5,0,0). Zero stays zero and a
            // negative tolerance stays negative, so the meanings described on the Detect Tol input
            // survive scaling.
            double scaleFactor = GGRhino.GGRhino.mScaleFromCAD;
            double forceFactor = 1;
            StructElem.StructCurveElemAtts atts = new StructElem.StructCurveElemAtts(prop, layerSub, col_.Value, id_, ids, relA.Value, relB.Value, locA * scaleFactor, locB * scaleFactor, detectTolerance * scaleFactor);
            GH_AutoMesh mesh = null;
            GH_LineSupport ghLineSupport = null;
            Units.Force unit = Units.Force.N;
            int unitsI = 0;
            // forceFactor stays 1 unless a unit is read and it is not unitless, in which case
            // Units.getForceUnitFactor supplies it.
            if (DA.GetData(12, ref unitsI))
            {
                try { unit = (Units.Force)unitsI; }
                catch { }
                if (unit != Units.Force.unitless)
                    forceFactor = Units.getForceUnitFactor(unit);
            }
            // From here on, each setting is written onto atts only when GetData succeeds,
            // otherwise the constructor's value is kept.
            if (DA.GetData(4, ref active))
                atts.mTransformFrameStiff = active;
            if (DA.GetData(5, ref mesh))
                atts.mAutoMesh = mesh.Value;
            GH_PropSecMod pmGH = new GH_PropSecMod();
            if (DA.GetData(6, ref pmGH))
                atts.mPropertyModifier = pmGH.Value;
            int id = 0;
            SAPElem.DESIGNPROCEDURE dp = SAPElem.DESIGNPROCEDURE.FromMaterial;
            if (DA.GetData(7, ref id))
            {
                try
                {
                    dp = (SAPElem.DESIGNPROCEDURE)id;
                    atts.mDesignProcedure = dp;
                }
                catch { }
            }
            // The limit is stored divided by forceFactor: with a factor of 2, an input of 100 is
            // stored as 50.
            double dc = double.NaN;
            if (DA.GetData(8, ref dc))
                atts.CompressionLimit = dc / forceFactor;
            double dt = double.NaN;
            if (DA.GetData(9, ref dt))
                atts.TensionLimit = dt / forceFactor;
            if (DA.GetData(10, ref ghLineSupport))
                atts.mLineSpring = ghLineSupport.Value;
            List<GH_HingeAssign> hingeAssignList = new List<GH_HingeAssign>();
            // An empty hinge list leaves mHingeAssignments as the constructor set it instead of
            // assigning an empty list.
            if (DA.GetDataList(11, hingeAssignList) && hingeAssignList.Count > 0)
                atts.mHingeAssignments = hingeAssignList.ConvertAll(x => x.Value);
            DA.SetData(0, new GH_BeamAtts(atts));
        }

        /// <summary>
        /// Adds nothing to the base class serialization.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }

        /// <summary>
        /// Saved definitions refer to the component by this GUID, so changing it would stop them
        /// from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{B9F4814B-789F-4D79-A002-D826B5AB1786}");
        protected override Bitmap Icon => ggGH.mBeamAtt;
    }
}
