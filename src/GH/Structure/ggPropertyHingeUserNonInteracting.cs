/*
 * Builds user-defined non-interacting hinge properties through a chain of components. The
 * deformation-points component packs nine backbone points into SAPDisplacementControlParams. The
 * deformation-control component combines those points with symmetry, length, hysteresis, scaling
 * and acceptance settings, while the force-control component builds the force-based alternative.
 * Either control, carried as GH_HingeNonIteractingControl, feeds the hinge component, which pairs
 * it with a name and DOF type and asks pelnoVan to allocate a StructPropSec. Only the hinge
 * component allocates, so only it records IDs in mExistData and releases them in ClearData before
 * the base class clears.
 */
using System;
using System.Windows.Forms;
using Grasshopper.Kernel;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure.SAP;

using Grasshopper.Kernel.Types;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Last step of the chain: turns a name, a force or deformation control and a DOF type into an
    /// allocated hinge section property.
    /// </summary>
    public class fensaNoPropHingeUserNonInteracting : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeUserNonInteracting() : base(ggGH.mPref + "CreatePropHingeUserNonInteracting", "ggHPUNI", "Create a User Defined Non-Interacting Hinge Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of the Hinge Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Hinge Control", "C", "Hinge Control Parameters. Either Force or Deformation Control Components can be used the set the Type of Hinge", GH_ParamAccess.item);
            string[] arr = Enum.GetNames(typeof(SAPHingeNonInteracting.DOFTYPE));
            // Type defaults to the M3 member, and the same value seeds ty in SolveInstance, so an
            // empty Type input still yields M3.
            pManager.AddIntegerParameter("Type", "T", "Type: " + ggGHBasic.summarizeEnum(arr), GH_ParamAccess.item, (int)SAPHingeNonInteracting.DOFTYPE.M3);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Grasshopper.Kernel.Parameters.Param_Integer, arr);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge", "H", "Hinge Property", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            // Name and Hinge Control are both required; if either read fails, the method ends with
            // no allocation and no output.
            if (DA.GetData(0, ref name))
            {
                GH_HingeNonIteractingControl control = null;
                if (DA.GetData(1, ref control))
                {
                    SAPNonInteractingHingeControl hingeControl = null;
                    SAPHingeNonInteracting.DOFTYPE type = SAPHingeNonInteracting.DOFTYPE.M3;
                    int ty = (int)type;
                    // The return value is ignored, so a failed read leaves ty at the M3 value set
                    // above.
                    DA.GetData(2, ref ty);
                    double toKNm = 1, toKN = 1;
                    // By default the incoming control is passed on unchanged; only the
                    // user-specified force case below swaps in another object.
                    hingeControl = control.Value;
                    // Only force controls with mUserSpecifiedForce set take this path;
                    // proportion-based force controls and all deformation controls skip it.
                    if(control.Value is SAPNonInteractingHingeForceControl ctrl && ((SAPNonInteractingHingeForceControl)ctrl).mUserSpecifiedForce)
                    {
                        // Builds a separate force control from the incoming one and adjusts that
                        // object; it is this object, not control.Value, that goes to the
                        // allocation.
                        SAPNonInteractingHingeForceControl ctrl1 = new SAPNonInteractingHingeForceControl(control.Value as SAPNonInteractingHingeForceControl);
                        // P and V2 are grouped with M3 under the toKN factor; every other DOF type
                        // falls to the toKNm factor.
                        if(type == SAPHingeNonInteracting.DOFTYPE.M3 || type == SAPHingeNonInteracting.DOFTYPE.P || type == SAPHingeNonInteracting.DOFTYPE.V2)
                        {
                            ctrl1.mPositive *= toKN;
                            ctrl1.mNegative *= toKN;
                        }
                        else
                        {
                            ctrl1.mPositive *= toKNm;
                            ctrl1.mNegative *= toKNm;
                        }
                        hingeControl = ctrl1;
                    }
                    // The DOF type passed here is the integer read from the Type input, cast to
                    // DOFTYPE.
                    ZenviNia.Structure.Props.StructPropSec sec = pelnoVan.allocationPropertyHingeUserNonIterating(name, hingeControl, (SAPHingeNonInteracting.DOFTYPE)ty);
                    if (sec != null)
                    {
                        mExistData.Add(sec.ID);
                        DA.SetData(0, new GH_StructPropSec(sec));
                    }
                    // Returns right after the allocation attempt, whether or not a property was
                    // created.
                    return;
                }
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        /// <summary>
        /// Releases each recorded property ID in turn, then clears the list so nothing is released
        /// twice.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{380D9C17-CB1D-4513-BC2E-1BE2F3B56734}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Produces a force-based non-interacting hinge control; it allocates no property, so there is
    /// nothing to release in ClearData.
    /// </summary>
    public class fensaNoPropHingeUserNonInteractingControlForce : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeUserNonInteractingControlForce() : base(ggGH.mPref + "HingeNonInteractingControlForce", "ggHUNIFC", "Specify Force Control Properties for a Non-Interacting User Defined Hinge Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // When false, Positive and Negative are read as proportions of the yield moment or
            // force; when true, they are read as user-specified values, as the descriptions state.
            pManager.AddBooleanParameter("User Specified", "U", "Specified proportion of Yield Moment or User Specified", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Is Symetric", "S", "Is Hinge Symetric", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Positive", "P", "Positive Proportion of Yield Moment/Force OR User Specified", GH_ParamAccess.item, 1);
            // With Is Symetric true the Negative value goes unused, per its description, but it is
            // still read into the control.
            pManager.AddNumberParameter("Negative", "N", "Negative Proportion of Yield Moment/Force OR User Specified. Used when the Hinge is NOT specified as Symetric", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Lose Cap at Max", "L", "Hinge Loses all load carrting capacity when Maximum Moment is reached", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Acceptance Criteria", "AC", "Hinge Acceptance Criteria", GH_ParamAccess.item);
            pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge Control", "H", "Hinge Force Control", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            bool userSpecifiedForce = false;
            bool isSymetric = true;
            DA.GetData(0, ref userSpecifiedForce);
            DA.GetData(1, ref isSymetric);
            // The two flags are fixed at construction; the remaining fields are then written in
            // place.
            SAPNonInteractingHingeForceControl hinge = new SAPNonInteractingHingeForceControl(userSpecifiedForce,isSymetric);
            // GetData writes straight into the control's fields through ref; every input except
            // Acceptance Criteria has a default, so these reads normally succeed.
            DA.GetData(2, ref hinge.mPositive);
            DA.GetData(3, ref hinge.mNegative);
            DA.GetData(4, ref hinge.mLoseCapacityAtMax);
            GH_HingeAcceptanceCriteria ac = null;
            // Acceptance criteria are applied only when connected; otherwise the control keeps
            // whatever its constructor set.
            if (DA.GetData(5, ref ac))
                hinge.setAcceptanceCriteria(ac.Value);
            DA.SetData(0, new GH_HingeNonIteractingControl(hinge));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{6A02F1D0-C4B7-42CE-9688-ABAE23BCED3C}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Produces a deformation-based non-interacting hinge control from backbone points plus
    /// optional hysteresis, scaling and acceptance settings.
    /// </summary>
    public class fensaNoPropHingeUserNonInteractingControlDeformation : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeUserNonInteractingControlDeformation() : base(ggGH.mPref + "HingeNonInteractingControlDeform", "ggHUNIFC", "Specify Force Control Properties for a Non-Interacting User Defined Hinge Property")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge Deform Pts", "Pts", "Hinge Deformation Points", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Is Symetric", "S", "Is Hinge Symetric", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Cap is Extrapolated", "E", "If True the Load Carrying Capacity Beyond Point E will be Extraplated, else it will drop to zero", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Type Toggle", "T", "If True the Hinge Type will be Set as Strain for Force hinges and Curvature for Moment hinges dependant on Control Parameter (else displacement or rotation)", GH_ParamAccess.item, false);
            // Hinge Length and Relative Length are read whatever the Type Toggle says, so the
            // stored length is always set.
            pManager.AddNumberParameter("Hinge Length", "L", "If Type C/S toggle is True the Hinge Length will be set here, else not used", GH_ParamAccess.item, 1.0);
            pManager.AddBooleanParameter("Relative Length", "L", "If Type C/S toggle is True the relative length length can be used", GH_ParamAccess.item, false);
            string[] arr = Enum.GetNames(typeof(SAPNonInteractingHingeDeformationControl.HYTERESISTYPE));
            pManager.AddGenericParameter("Hyteresis Type", "HT", "Hyteresis Type: " + ggGHBasic.summarizeEnum(arr) + " Only Simple Types are implemented. Contact support@vendor.example to request further implementation.", GH_ParamAccess.item);
            pManager.AddGenericParameter("Deform SF Params", "S", "Force Displacement Scaling Params", GH_ParamAccess.item);
            pManager.AddGenericParameter("Acceptance Criteria", "AC", "Hinge Acceptance Criteria", GH_ParamAccess.item);
            // Hysteresis, scaling parameters and acceptance criteria are optional; each one is
            // applied only when a value arrives.
            pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge Control", "H", "User Define Non-Interacting Hinge Control", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_HingeNonIteractingDeformationPoints deformData = null;
            // Deformation points are required; without them, no control is produced.
            if (DA.GetData(0, ref deformData))
            {
                bool isSymetric = true;
                DA.GetData(1, ref isSymetric);
                SAPNonInteractingHingeDeformationControl hinge = new SAPNonInteractingHingeDeformationControl(deformData.Value, isSymetric);
                DA.GetData(2, ref hinge.mCarryCapacityIsExtrapolated);
                DA.GetData(3, ref hinge.mTypeIsCurvatureOrStrain);
                double length = 0;
                DA.GetData(4, ref length);
                DA.GetData(5, ref hinge.mRelativeLength);
                // A relative length is a ratio and is stored unscaled, while an absolute one is
                // converted from Rhino units by mScaleFromCAD; with a factor of 0.001, the default
                // length 1.0 (absolute by default) becomes 0.001, whereas a relative 0.5 stays
                // 0.5.
                if(hinge.mRelativeLength)
                {
                    hinge.mHingeLength = length;
                }
                else
                {
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    hinge.mHingeLength = length * scale;
                }
                IGH_Goo goo = null;
                int hysteresis = 0;
                // Hysteresis arrives as generic goo and is converted to an integer using both
                // primary and secondary conversions, then cast to HYTERESISTYPE; if nothing is
                // connected or conversion fails, the control keeps the type its constructor set.
                if (DA.GetData(6, ref goo) && GH_Convert.ToInt32(goo, out hysteresis, GH_Conversion.Both))
                {
                    hinge.mHyteresisType = (SAPNonInteractingHingeDeformationControl.HYTERESISTYPE)hysteresis;
                }
                GH_HingeNonInteractDeformScaleParams scales = null;
                // Scaling settings are applied only when connected; otherwise the constructor's
                // settings remain.
                if (DA.GetData(7, ref scales))
                    hinge.setForceDisplacementSettings(scales.Value);
                GH_HingeAcceptanceCriteria control = null;
                if (DA.GetData(8, ref control))
                    hinge.setAcceptanceCriteria(control.Value);
                DA.SetData(0, new GH_HingeNonIteractingControl(hinge));
            }
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{8CDCEFCB-A432-4EB7-8FEE-DEF3BD262221}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }

    /// <summary>
    /// Packs nine backbone points, from -E through +E, into a single value for the
    /// deformation-control component.
    /// </summary>
    public class fensaNoPropHingeUserNonInteractingDeformationPoints : ggGHCompStructureAttributeFrameAdvanced
    {
        public fensaNoPropHingeUserNonInteractingDeformationPoints() : base(ggGH.mPref + "HingeDeformationPoints", "ggHDP", "Deformation Points for a Non-Interacting User Defined Deformation Hinge Property. Inputs are Point3d where the z value is ignored")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.septenary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The defaults are point-symmetric: each negative point is its positive counterpart
            // with X and Y negated, for example -C at (-1.25, -6) against C at (1.25, 6).
            pManager.AddPointParameter("Neg E", "-E", "Value at -E. Ignored if Symmetric", GH_ParamAccess.item, new Point3d(-0.2, -8, 0));
            pManager.AddPointParameter("Neg D", "-D", "Value at -D. Ignored if Symmetric", GH_ParamAccess.item, new Point3d(-0.2, -6, 0));
            pManager.AddPointParameter("Neg C", "-C", "Value at -C. Ignored if Symmetric", GH_ParamAccess.item, new Point3d(-1.25, -6, 0));
            pManager.AddPointParameter("Neg B", "-B", "Value at -B. Ignored if Symmetric. Point Y value is always zero", GH_ParamAccess.item, new Point3d(-1.0, 0, 0));
            pManager.AddPointParameter("A", "A", "Value at A. Point X and Y value is always zero", GH_ParamAccess.item, new Point3d(0, 0, 0));
            pManager.AddPointParameter("Pos B", "B", "Value at B. Point Y value is always zero", GH_ParamAccess.item, new Point3d(1.0, 0, 0));
            pManager.AddPointParameter("Pos C", "C", "Value at C", GH_ParamAccess.item, new Point3d(1.25, 6, 0));
            pManager.AddPointParameter("Pos D", "D", "Value at D", GH_ParamAccess.item, new Point3d(0.2, 6, 0));
            pManager.AddPointParameter("Pos E", "E", "Value at E", GH_ParamAccess.item, new Point3d(0.2, 8, 0));
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Hinge Deform Pts", "P", "Hinge Deform Pts", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each field is filled by ref from inputs 0 to 8 in order from -E to +E, matching
            // registration order; every input has a default, so an input with no other data falls
            // back to that default rather than to zero.
            SAPNonInteractingHingeDeformationControl.SAPDisplacementControlParams diplacement=new SAPNonInteractingHingeDeformationControl.SAPDisplacementControlParams();
            DA.GetData(0, ref diplacement.mNegE);
            DA.GetData(1, ref diplacement.mNegD);
            DA.GetData(2, ref diplacement.mNegC);
            DA.GetData(3, ref diplacement.mNegB);
            DA.GetData(4, ref diplacement.mPosA);
            DA.GetData(5, ref diplacement.mPosB);
            DA.GetData(6, ref diplacement.mPosC);
            DA.GetData(7, ref diplacement.mPosD);
            DA.GetData(8, ref diplacement.mPosE);
            DA.SetData(0, new GH_HingeNonIteractingDeformationPoints(diplacement));
        }
        public override bool Write(GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{C2501110-8DEB-4C90-885F-FAAAABA9C025}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.BeamAttribute; } }
    }
}
