/*
 * Builds the AISC 360 steel design settings through two Grasshopper components. One component
 * wraps a single per-element overwrite. The other gathers thirty-five code settings plus a list of
 * those overwrites into an SAPDesignSteelAISC360 and outputs it as a GH_DesignCode. The overwrite
 * component takes the element's name from a GH_List or GH_Beam and emits a
 * GH_SAPDesignSteelAISC360DesignOverWrites. The design component unwraps each of these through
 * Value before handing them to the design object's constructor. In both components, each input
 * registered in RegisterInputParams is read back by the same index in SolveInstance, so adding,
 * removing or reordering an input means renumbering both methods together.
 */
using System;
using System.Drawing;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;
using System.Collections.Generic;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper component whose single output is the AISC 360 design code. Every input except
    /// the overwrite list is given a default, so each setting has a value even when left
    /// unconnected.
    /// </summary>
    public class fensaNoDesignSteelAISC360 : ggGHCompStructureDesign
    {
        /// <summary>
        /// Registers the component under a name prefixed with ggGH.mPref, passing the nickname and
        /// description to the ggGHCompStructureDesign base.
        /// </summary>
        public fensaNoDesignSteelAISC360() : base($"{ggGH.mPref}SteelDesignAISC360", "ggSDAISC360", "Steel Design Code AISC360") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) => pManager.AddGenericParameter("Design Code", "D", "Steel Design Code AISC360", GH_ParamAccess.item);
        /// <summary>
        /// Places the component in the sixth exposure group, the same group used by the overwrite
        /// and CSA components.
        /// </summary>
        public override GH_Exposure Exposure => GH_Exposure.senary;
        /// <summary>
        /// Declares thirty-six inputs, indices 0 to 35. Each enum-backed setting is added as an
        /// integer whose description is extended with summarizeEnum of the enum's names. The same
        /// names are then passed to setIntParameterWithEnum for that parameter, addressed by its
        /// position.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Version defaults to AISC_360_16, stored in the integer input as that member's
            // numeric value.
            SAPDesignSteelAISC360.Version dDef = SAPDesignSteelAISC360.Version.AISC_360_16;
            string[] sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.Version));
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, (int)dDef);
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.FramingType));
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.SeismicCategory));
            // Seismic design category defaults to enum value 3, not 0 like the other enum inputs.
            pManager.AddIntegerParameter("Seismic Design Cat", "S", "Seismic Design Cat" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 3);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, sNames);
            pManager.AddNumberParameter("ImportanceFactor", "I", "Importance Factor", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("DesignSystemRho", "Rh", "Design System Rho", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("DesignSystemSds", "Sds", "Design System Sds", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("DesignSystemR", "R", "Design System R", GH_ParamAccess.item, 0);
            // Omega0, like Phi Shear and the pattern live load factor below, defaults to -1 rather
            // than 0. These numbers are passed to the design object unchanged.
            pManager.AddNumberParameter("DesignSystemOmega0", "O", "Design System Omega0", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("DesignSystemCd", "Cd", "Design System Cd", GH_ParamAccess.item, 0);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.DesignProvision));
            pManager.AddIntegerParameter("Design Provision", "D", "Design Provision" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            // The index here must equal the number of inputs added before it. Inserting a number
            // input above would shift this and every later index, such as 11, 12, 13, 25 and 35.
            ggGHBasic.setIntParameterWithEnum(pManager[10] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.AnalysisMethod));
            pManager.AddIntegerParameter("Analysis Method", "D", "Analysis Method" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[11] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.SecondOrderMethod));
            pManager.AddIntegerParameter("Second Order Method", "S", "Second Order Method" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[12] as Param_Integer, sNames);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.StiffnessReductionMethod));
            pManager.AddIntegerParameter("Stiffness Reduction Method", "S", "Stiffness Reduction Method" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 1);
            ggGHBasic.setIntParameterWithEnum(pManager[13] as Param_Integer, sNames);
            pManager.AddNumberParameter("Notional Load Coeff", "N", "Notional load coefficient", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Bending", "B", "Phi Bending", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Compression", "C", "Phi Compression", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Tension Yield", "Y", "Phi Tension Yield", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Tension Fracture", "F", "Phi Tension Fracture", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Shear", "S", "Phi Shear", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("Phi Shear W RolledI", "SI", "Phi Shear Sort WebbedRolledI", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Phi Torsion", "T", "Phi Torsion", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Ignore Seismic", "S", "Ignore Seismic", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Ignore Special Seismic", "SS", "Ignore Special Seismic", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Double Plate Plug Welded", "P", "Double Plate Plug Welded", GH_ParamAccess.item, true);
            sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.HSSWeldingType));
            pManager.AddIntegerParameter("HSS Welding Type", "W", "HSS Welding Type:" + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager[25] as Param_Integer, sNames);
            pManager.AddBooleanParameter("Reduce HSS Thick", "R", "Reduce HSS Thick", GH_ParamAccess.item, false);
            pManager.AddBooleanParameter("Consider Deflection", "D", "Consider Deflection", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, 0);
            // Overwrites come from the companion overwrite component as a list. Marking this input
            // optional lets the component solve with nothing connected, giving an empty list.
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            pManager[35].Optional = true;
        }
        /// <summary>
        /// Reads every input in index order into a new SAPDesignSteelAISC360 and outputs it wrapped
        /// in GH_DesignCode. Enum inputs are read into the integer i and cast. Number and boolean
        /// inputs are written straight into the object's fields by reference.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // i is shared by all enum inputs. If one of them yields no data, i still holds the
            // previous enum input's number, and that number is cast to the next enum type.
            int i = 0;
            DA.GetData(0, ref i);
            SAPDesignSteelAISC360.Version ver = SAPDesignSteelAISC360.Version.AISC_360_16;
            // The version and the overwrites must be known before the object exists, because the
            // constructor takes them. Every other setting is assigned to the finished object
            // afterwards.
            try { ver = (SAPDesignSteelAISC360.Version)i; } catch (Exception) { }
            List<GH_SAPDesignSteelAISC360DesignOverWrites> lOW = new List<GH_SAPDesignSteelAISC360DesignOverWrites>();
            // GetDataList fills lOW with the overwrite wrappers. ConvertAll then takes each
            // wrapper's Value to build the list the constructor expects.
            DA.GetDataList(35, lOW);
            SAPDesignSteelAISC360 obj = new (ver, lOW.ConvertAll(x => x.Value));
            DA.GetData(1, ref i);
            try { obj.mMultiResponse = (SAPDesignSteelAISC360.MultiResponse)i; } catch (Exception) { }
            DA.GetData(2, ref i);
            try { obj.mFramingType = (SAPDesignSteelAISC360.FramingType)i; } catch (Exception) { }
            DA.GetData(3, ref i);
            try { obj.mSeismicCategory = (SAPDesignSteelAISC360.SeismicCategory)i; } catch (Exception) { }
            // GetData writes into the public field only when the input yields data. Otherwise the
            // field keeps the value the constructor gave it.
            DA.GetData(4, ref obj.mImportanceFactor);
            DA.GetData(5, ref obj.mDesignSystemRho);
            DA.GetData(6, ref obj.mDesignSystemSds);
            DA.GetData(7, ref obj.mDesignSystemR);
            DA.GetData(8, ref obj.mDesignSystemOmega0);
            DA.GetData(9, ref obj.mDesignSystemCd);
            DA.GetData(10, ref i);
            try { obj.mDesignProvision = (SAPDesignSteelAISC360.DesignProvision)i; } catch (Exception) { }
            DA.GetData(11, ref i);
            try { obj.mAnalysisMethod = (SAPDesignSteelAISC360.AnalysisMethod)i; } catch (Exception) { }
            DA.GetData(12, ref i);
            try { obj.mSecondOrder = (SAPDesignSteelAISC360.SecondOrderMethod)i; } catch (Exception) { }
            DA.GetData(13, ref i);
            try { obj.mStiffnessReductionMethod = (SAPDesignSteelAISC360.StiffnessReductionMethod)i; } catch (Exception) { }
            DA.GetData(14, ref obj.mNotionalLoadCoefficient);
            DA.GetData(15, ref obj.mPhiBending);
            DA.GetData(16, ref obj.mPhiCompression);
            DA.GetData(17, ref obj.mPhiTensionYield);
            DA.GetData(18, ref obj.mPhiTensionFracture);
            DA.GetData(19, ref obj.mPhiShear);
            // Input 20, labelled Phi Shear W RolledI, fills mPhiShearSortWebbedRolledI.
            DA.GetData(20, ref obj.mPhiShearSortWebbedRolledI);
            DA.GetData(21, ref obj.mPhiTorsion);
            DA.GetData(22, ref obj.mIgnoreSeismic);
            DA.GetData(23, ref obj.mIgnoreSpecialSeismic);
            DA.GetData(24, ref obj.mDoublePlatePlugWelded);
            DA.GetData(25, ref i);
            try { obj.mHSSWeldingType = (SAPDesignSteelAISC360.HSSWeldingType)i; } catch (Exception) { }
            DA.GetData(26, ref obj.mReduceHSSThick);
            DA.GetData(27, ref obj.mConsiderDeflection);
            DA.GetData(28, ref obj.mDeflectionDLLimit);
            DA.GetData(29, ref obj.mDeflectionSDLLLLimit);
            DA.GetData(30, ref obj.mDeflectionLLLimit);
            // The total deflection limit at index 31 lands in mDeflectionLimit. The DL, SDL+LL and
            // LL limits have their own fields on the lines above.
            DA.GetData(31, ref obj.mDeflectionLimit);
            DA.GetData(32, ref obj.mCamberLimit);
            DA.GetData(33, ref obj.mPatternLiveLoadFactor);
            // The demand/capacity ratio limit input fills mDemandCapacityFactor.
            DA.GetData(34, ref obj.mDemandCapacityFactor);
            // Wrapping the object in GH_DesignCode lets downstream components receive it as a
            // design code item on output 0.
            DA.SetData(0, new GH_DesignCode(obj));
        }
        /// <summary>
        /// Grasshopper identifies the component by this GUID in saved definitions, so changing it
        /// stops existing files from finding this component.
        /// </summary>
        public override Guid ComponentGuid => new Guid("{8C51DA7A-4A66-41B0-BBAE-2FE7E98C5C92}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
    /// <summary>
    /// Builds one overwrite record for a single named element. The record is meant to feed the
    /// DesignOverWrites list of the AISC 360 design component above.
    /// </summary>
    public class fensaNoDesignSteelAISC360OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelAISC360OverWrite() : base($"{ggGH.mPref}SteelDesignAISC360OverWrite", "ggSDAISCOW", "Steel Design AISC360 OverWrite") { }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) => pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design AISC360 OverWrite", GH_ParamAccess.item);
        public override GH_Exposure Exposure => GH_Exposure.senary;
        /// <summary>
        /// Three inputs: the element as any goo, the overwrite nature as an integer defaulting to
        /// enum value 2, and the numeric value defaulting to 0.
        /// </summary>
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            string[] sNames = Enum.GetNames(typeof(SAPDesignSteelAISC360.DesignOverWrite.OverWriteNature));
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(sNames), GH_ParamAccess.item, 2);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, sNames);
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }
        /// <summary>
        /// Outputs nothing, and raises no message, unless both the element and the overwrite nature
        /// yield data. The value input is read without a check, so a missing value leaves dbl at 0.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo value = null;
            if (DA.GetData(0, ref value))
            {
                int i = 0;
                if (DA.GetData(1, ref i))
                {
                    double dbl = 0;
                    // ResistancePhiBending is only the starting value; the cast of i below
                    // replaces it.
                    SAPDesignSteelAISC360.DesignOverWrite.OverWriteNature nat = SAPDesignSteelAISC360.DesignOverWrite.OverWriteNature.ResistancePhiBending;
                    try { nat = (SAPDesignSteelAISC360.DesignOverWrite.OverWriteNature)i; } catch (Exception) { }
                    DA.GetData(2, ref dbl);
                    // Only the element's name is kept in the overwrite. blLst records whether the
                    // name came from a GH_List rather than a GH_Beam, and this flag is passed to
                    // the DesignOverWrite constructor together with the name.
                    GH_List lst = value as GH_List;
                    string name = "";
                    bool blLst = false;
                    if (lst != null)
                    {
                        blLst = true;
                        name = lst.Value.Name;
                    }
                    else
                    {
                        // Any goo that is neither a GH_List nor a GH_Beam leaves name empty.
                        GH_Beam gb = value as GH_Beam;
                        if (gb != null)
                            name = gb.Value.Name;
                    }
                    // An empty name ends the solve with an error and no output. This happens for
                    // an unrecognised element type or for a wrapper whose Name is null or empty.
                    if (string.IsNullOrEmpty(name))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Element");
                        return;
                    }
                    // For example, a GH_Beam named B1 with value 0.9 yields DesignOverWrite("B1",
                    // nat, 0.9, false). The same name from a GH_List gives true as the last
                    // argument.
                    SAPDesignSteelAISC360.DesignOverWrite ow = new SAPDesignSteelAISC360.DesignOverWrite(name, nat, dbl, blLst);
                    DA.SetData(0, new GH_SAPDesignSteelAISC360DesignOverWrites(ow));
                }
            }
        }
        public override Guid ComponentGuid => new Guid("{4682AC7E-D0B4-4C34-A46E-B6112823BE47}");
        protected override System.Drawing.Bitmap Icon => Properties.Resources.props;
    }
}
