/*
 * Builds a frame element attribute bundle from seventeen Grasshopper inputs and emits it as one
 * GH_BeamAtts item, adding a Transform Area Loads flag at index 5 compared with the other obsolete
 * variant. Because inputs are addressed by position, every index from 5 onward is one higher than
 * there, and RegisterInputParams and SolveInstance must agree on that order. SolveInstance
 * constructs a StructCurveElemAtts from releases, offsets, ID inputs and tolerance scaled by
 * GGRhino.mScaleFromCAD, then writes each further setting only when supplied. Compression and
 * tension limits are divided by the selected load unit's factor.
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
using Grasshopper.Kernel.Special;
using Grasshopper.Kernel.Types;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
using Grasshopper.GUI;
using GH_IO.Types;
using Grasshopper.GUI.Canvas;

namespace ZenviNia.GH.Structure
{
    public class fensaNoFrameAtts8_OBSOLETE : ggGHCompStructureAttributeFrame
    {
        /// <summary>
        /// Uses the same name, nickname and description as the other obsolete frame-attribute
        /// component; the two are told apart only by their GUIDs.
        /// </summary>
        public fensaNoFrameAtts8_OBSOLETE() : base(ggGH.mPref + ggCreateFrame.mLabel + "Atts", "ggFA", "Create Frame Attributes") { }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar while definitions that already
        /// contain it can still load it.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Default GH_ElemRelease persistent data lets unconnected release inputs still supply
            // a value.
            ggParamBeamRelease relA = new ggParamBeamRelease();
            relA.SetPersistentData(new GH_ElemRelease());
            ggParamBeamRelease relB = new ggParamBeamRelease();
            relB.SetPersistentData(new GH_ElemRelease());
            pManager.AddParameter(relA, "Release A", "RA", ggGH.mLabelBeam + " End Release end A", GH_ParamAccess.item);
            pManager.AddParameter(relB, "Release B", "RB", ggGH.mLabelBeam + " End Release end B", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset A", "OA", ggGH.mLabelBeam + " offset end A", GH_ParamAccess.item);
            pManager.AddVectorParameter("Offset B", "OB", ggGH.mLabelBeam + " offset end B", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Transform Frame Stiff", "S", "Transform Frame Stiffness with Insertion Point and Offsets", GH_ParamAccess.item, false);
            // Defaults to true, so area loads are transformed unless the input is set to false.
            pManager.AddBooleanParameter("Transform Area Loads", "L", "Transform Area Loads onto frame", GH_ParamAccess.item, true);
            pManager.AddGenericParameter("AutoMesh", "M", "AutoMesh attributes. XXXX Not Enabled in ETABS", GH_ParamAccess.item);
            pManager.AddGenericParameter("Property Modifier", "M", "Optional Element override Property Modifier", GH_ParamAccess.item);
            string[] names = Enum.GetNames(typeof(SAPElem.DESIGNPROCEDURE));
            pManager.AddIntegerParameter("Design Procedure", "D", "Overwrite the Design Procedure for the Element", GH_ParamAccess.item, (int)0);
            // pManager[8] is the Design Procedure input; inserting an input earlier in the list
            // would require shifting this index and pManager[13] below.
            ggGHBasic.setIntParameterWithEnum(pManager[8] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddNumberParameter("Compression", "C", "Compression Limit", GH_ParamAccess.item);
            pManager.AddNumberParameter("Tension", "T", "Tension Limit", GH_ParamAccess.item);
            pManager.AddGenericParameter("Line Spring Prop", "S", "Assign Line Spring Prop to Frame Element", GH_ParamAccess.item);
            pManager.AddGenericParameter("Hinge Assignments", "H", "Frame Element Hinge Assignments", GH_ParamAccess.list);
            // Pounds when the active Rhino document is imperial, newtons otherwise.
            Units.Force forceUnit = isActiveRhinoImperial() ? Units.Force.lb : Units.Force.N;
            names = Enum.GetNames(typeof(Units.Force));
            pManager.AddIntegerParameter("Load Units", "U", "Load Unit" + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, (int)forceUnit);
            ggGHBasic.setIntParameterWithEnum(pManager[13] as Grasshopper.Kernel.Parameters.Param_Integer, names);
            pManager.AddIntegerParameter("Low Node ID", "NID", "Generated node id lowest number", GH_ParamAccess.item, 1);
            pManager.AddIntegerParameter("Low Frame ID", "FID", "Generated frame id lowest number", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Detect Tol", "T", "Generated nodes coincidence tolerance for existing, negative to force creation, zero rhino plugin default", GH_ParamAccess.item, 0);
            // Inputs 4, 5 and 13 to 16 remain required, and each was registered with a default
            // value.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = pManager[10].Optional = pManager[11].Optional = pManager[12].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter(ggCreateFrame.mLabel + " Atts", "A", "Attributes of " + ggCreateFrame.mLabel + " Element Part", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Layer name, colour and ID flag are fixed: each solve passes an empty string,
            // Color.Empty and false to the constructor.
            string layerSub = "";
            GH_Colour col_ = new GH_Colour(Color.Empty);
            bool active = false;
            // Starts as true to match the input default, and it is written onto atts only if
            // GetData succeeds.
            bool transformLoads = true;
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
            // Index 14 (Low Node ID) becomes ids and index 15 (Low Frame ID) becomes prop, in
            // those constructor argument positions.
            DA.GetData(14, ref ids);
            DA.GetData(15, ref prop);
            double detectTolerance = 0;
            DA.GetData(16, ref detectTolerance);
            // Offsets and tolerance are scaled by this factor; with 0.001, a tolerance of 10
            // becomes 0.01 and an offset of (0,200,0) becomes (0,0.2,0). Zero and negative
            // tolerances keep their sign after scaling.
            double scaleFactor = GGRhino.GGRhino.mScaleFromCAD;
            double forceFactor = 1;
            StructElem.StructCurveElemAtts atts = new StructElem.StructCurveElemAtts(prop, layerSub, col_.Value, id_, ids, relA.Value, relB.Value, locA * scaleFactor, locB * scaleFactor, detectTolerance * scaleFactor);
            GH_AutoMesh mesh = null;
            GH_LineSupport ghLineSupport = null;
            Units.Force unit = Units.Force.N;
            int unitsI = 0;
            // Without a unit input, or with the unitless unit, forceFactor stays 1 and limits are
            // stored as entered.
            if (DA.GetData(13, ref unitsI))
            {
                try { unit = (Units.Force)unitsI; }
                catch { }
                if (unit != Units.Force.unitless)
                    forceFactor = Units.getForceUnitFactor(unit);
            }
            if (DA.GetData(4, ref active))
                atts.mTransformFrameStiff = active;
            // Only this line sets mTransformAreaLoads; otherwise this method is the same as the
            // other obsolete variant, with indices shifted by one.
            if (DA.GetData(5, ref transformLoads))
                atts.mTransformAreaLoads = transformLoads;
            if (DA.GetData(6, ref mesh))
                atts.mAutoMesh = mesh.Value;
            GH_PropSecMod pmGH = new GH_PropSecMod();
            if (DA.GetData(7, ref pmGH))
                atts.mPropertyModifier = pmGH.Value;
            int id = 0;
            SAPElem.DESIGNPROCEDURE dp = SAPElem.DESIGNPROCEDURE.FromMaterial;
            if (DA.GetData(8, ref id))
            {
                try
                {
                    dp = (SAPElem.DESIGNPROCEDURE)id;
                    atts.mDesignProcedure = dp;
                }
                catch { }
            }
            double dc = double.NaN;
            // A supplied limit is divided by forceFactor: with a factor of 4, an input of 20 is
            // stored as 5.
            if (DA.GetData(9, ref dc))
                atts.CompressionLimit = dc / forceFactor;
            double dt = double.NaN;
            if (DA.GetData(10, ref dt))
                atts.TensionLimit = dt / forceFactor;
            if (DA.GetData(11, ref ghLineSupport))
                atts.mLineSpring = ghLineSupport.Value;
            List<GH_HingeAssign> hingeAssignList = new List<GH_HingeAssign>();
            // The hinge list is assigned only when it holds at least one item.
            if (DA.GetDataList(12, hingeAssignList) && hingeAssignList.Count > 0)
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
        /// Saved definitions locate the component by this GUID, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{71DB0690-F412-41FF-9E1F-68D3EBA62A6D}");
        protected override Bitmap Icon => ggGH.mBeamAtt;
    }
}
