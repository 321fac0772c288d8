/*
 * Defines two Grasshopper components for Eurocode 3 steel design.
 * fensaNoDesignSteelEurocode3_OBSOLETE builds a design-code object from 19 inputs: settings at 0
 * to 17 and the override list at 18. It follows the same read-by-index pattern as the 26-input
 * version but registers no behaviour factor, Omega or boolean seismic and welding inputs, so those
 * fields keep their constructor values. fensaNoDesignSteelEurocode3OverWrite turns one element, an
 * override kind and a number into a GH_SAPDesignSteelEurocodeDesignOverWrites. Either design-code
 * component collects those objects through its override list input and unwraps them with Value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using Design = ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Shares the name "SteelDesignEurocode3" and nickname "ggSDEC" with
    /// fensaNoDesignSteelEurocode3; its own ComponentGuid keeps the two distinct.
    /// </summary>
    public class fensaNoDesignSteelEurocode3_OBSOLETE : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelEurocode3_OBSOLETE() : base(ggGH.mPref + "SteelDesignEurocode3", "ggSDEC", "Steel Design Eurocode3")
        {
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Steel Design Code Eurecode", GH_ParamAccess.item);
        }
        /// <summary>
        /// The combined hidden and obscure flags keep this component out of the toolbar.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden | GH_Exposure.obscure; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            String[] options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.Version));
            // Input order again drives the hard-coded pManager indexes below and the GetData
            // indexes in SolveInstance.
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(options) + "Only Eurocode 3 2005 Implemented. Contact support@designtools.example for further options", GH_ParamAccess.item, 0);
            (pManager[0] as Param_Integer).setIntParameterWithEnum(options);

            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.Country));
            pManager.AddIntegerParameter("Country", "C", "Country" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[1] as Param_Integer).setIntParameterWithEnum(options);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.CombosEquation));
            pManager.AddIntegerParameter("Combos Eq", "CE", "Combos equation" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[2] as Param_Integer).setIntParameterWithEnum(options);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.KFactorMethod));
            pManager.AddIntegerParameter("K Factor Method", "K", "K Factor Method" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[3] as Param_Integer).setIntParameterWithEnum(options);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.FramingType));
            // Defaults to 1, not 0, so an unconnected input selects the FramingType member with
            // value 1.
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 1);
            (pManager[4] as Param_Integer).setIntParameterWithEnum(options);
            pManager.AddNumberParameter("GammaM0", "M0", "Gamma M0", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("GammaM1", "M1", "Gamma M1", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("GammaM2", "M2", "Gamma M2", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Deflection", "D", "Consider Deflection", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 0);
            // Defaults to -1, while every other number input defaults to 0.
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, 0);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[16] as Param_Integer).setIntParameterWithEnum(options);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.ReliabilityClass));
            pManager.AddIntegerParameter("Reliability Class", "RC", "Reliability Class" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[17] as Param_Integer).setIntParameterWithEnum(options);
            // Here the override list sits at index 18 rather than 25, because the inputs after
            // ReliabilityClass are absent.
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            pManager[18].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int inp = 0;
            // If the version cannot be read, no output is set.
            if (DA.GetData(0, ref inp))
            {
                Design.SAPDesignSteelEurocode.Version version = Design.SAPDesignSteelEurocode.Version.EN1993_1_1_2005;
                try { version = (Design.SAPDesignSteelEurocode.Version)inp; }
                catch (Exception) { }
                // The 1993 version leaves the output empty and raises a warning.
                if (version == Design.SAPDesignSteelEurocode.Version.EN1993_1_1_1993)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Eurocode 3-1993 not supported. Requests to support@designtools.example. Use 2005 instead");
                    return;
                }
                List<GH_SAPDesignSteelEurocodeDesignOverWrites> loss = new List<GH_SAPDesignSteelEurocodeDesignOverWrites>();
                // Reads index 18 to match this component's shorter input list.
                DA.GetDataList(18, loss);
                Design.SAPDesignSteelEurocode ds = new Design.SAPDesignSteelEurocode(version, loss.ConvertAll(x => x.Value));
        
                // Each enum falls back to its stated member only when the matching input yields no
                // data.
                Design.SAPDesignSteelEurocode.Country country = Design.SAPDesignSteelEurocode.Country.UK;
                if (DA.GetData(1, ref inp))
                {
                    try { country = (Design.SAPDesignSteelEurocode.Country)inp; }
                    catch (Exception) { }
                }
                ds.mCountry = country;
                Design.SAPDesignSteelEurocode.CombosEquation equation = Design.SAPDesignSteelEurocode.CombosEquation.Equation6_10;
                if (DA.GetData(2, ref inp))
                {
                    try { equation = (Design.SAPDesignSteelEurocode.CombosEquation)inp; }
                    catch (Exception) { }
                }
                ds.mComboEquation = equation;
                Design.SAPDesignSteelEurocode.KFactorMethod method = Design.SAPDesignSteelEurocode.KFactorMethod.Unlimited;
                if (DA.GetData(3, ref inp))
                {
                    try { method = (Design.SAPDesignSteelEurocode.KFactorMethod)inp; }
                    catch (Exception) { }
                }
                ds.mKFactorMethod = method;
                Design.SAPDesignSteelEurocode.FramingType framing = Design.SAPDesignSteelEurocode.FramingType.NoSway;
                if (DA.GetData(4, ref inp))
                {
                    try { framing = (Design.SAPDesignSteelEurocode.FramingType)inp; }
                    catch (Exception) { }
                }
                ds.mFramingType = framing;
                // Read by ref into the fields; a failed read keeps the constructor's value.
                DA.GetData(5, ref ds.mGammaM0);
                DA.GetData(6, ref ds.mGammaM1);
                DA.GetData(7, ref ds.mGammaM2);
                DA.GetData(8, ref ds.mConsiderDeflection);
                DA.GetData(9, ref ds.mDeflectionDLLimit);
                DA.GetData(10, ref ds.mDeflectionSDLLLLimit);
                DA.GetData(11, ref ds.mDeflectionLLLimit);
                DA.GetData(12, ref ds.mDeflectionLimit);
                DA.GetData(13, ref ds.mCamberLimit);
                DA.GetData(14, ref ds.mPatternLiveLoadFactor);
                DA.GetData(15, ref ds.mDemandCapacityFactor);
                Design.SAPDesignSteelEurocode.MultiResponse mr = Design.SAPDesignSteelEurocode.MultiResponse.CalculatedStability;
                if (DA.GetData(16, ref inp))
                {
                    try { mr = (Design.SAPDesignSteelEurocode.MultiResponse)inp; }
                    catch (Exception) { }
                }
                ds.mMultiResponse = mr;
                Design.SAPDesignSteelEurocode.ReliabilityClass rc = Design.SAPDesignSteelEurocode.ReliabilityClass.Class2;
                if (DA.GetData(17, ref inp))
                {
                    try { rc = (Design.SAPDesignSteelEurocode.ReliabilityClass)inp; }
                    catch (Exception) { }
                }
                ds.mReliabilityClass = rc;
                // mBehaviourQ, mOmega and the P-Delta, torsion, seismic and plug-weld flags are
                // never set here, so they keep whatever the constructor assigned.
                DA.SetData(0, new GH_DesignCode(ds));
            }
        }
        /// <summary>
        /// This GUID identifies the component in saved definitions and must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{DE65AD7A-4F11-470C-A5AB-789E2D619712}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }

    /// <summary>
    /// Produces one override for a single beam or list. Its output feeds the list input of either
    /// design-code component.
    /// </summary>
    public class fensaNoDesignSteelEurocode3OverWrite : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelEurocode3OverWrite() : base(ggGH.mPref + "SteelDesignEurocode3OverWrite", "ggSDCSAOW", "Steel Design Eurocode OverWrite")
        {
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Steel Design OW", "O", "Steel Design Eurocode OverWrite", GH_ParamAccess.item);
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Accepts either a GH_List or a GH_Beam; any other type ends in the "Unrecognized
            // Element" warning.
            pManager.AddGenericParameter("Element", "E", "Element", GH_ParamAccess.item);
            String[] options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.DesignOverWrite.OverWriteNature));
            // Defaults to 1, so an unconnected input picks the OverWriteNature member with value
            // 1; Undefined is used only when no data arrives.
            pManager.AddIntegerParameter("OverWrite", "O", "OverWrite " + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 1);
            (pManager[1] as Param_Integer).setIntParameterWithEnum(options);
            pManager.AddNumberParameter("Value", "V", "Value", GH_ParamAccess.item, 0);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            if (DA.GetData(0, ref goo))
            {
                int inp = 0;
                // Both the element and the override kind must be read, otherwise nothing is
                // output.
                if (DA.GetData(1, ref inp))
                {
                    double value = 0;
                    Design.SAPDesignSteelEurocode.DesignOverWrite.OverWriteNature nature = Design.SAPDesignSteelEurocode.DesignOverWrite.OverWriteNature.Undefined;
                    try { nature = (Design.SAPDesignSteelEurocode.DesignOverWrite.OverWriteNature)inp; }
                    catch (Exception) { }
                    // The value stays 0 if the read fails, which also matches the input's default.
                    DA.GetData(2, ref value);
                    // A GH_List sets the flag passed as the last constructor argument to true and
                    // takes its name from the list. A GH_Beam leaves that flag false.
                    GH_List ghl = goo as GH_List;
                    string name = "";
                    bool sel = false;
                    if (ghl != null)
                    { sel = true; name = ghl.Value.Name; }
                    else
                    {
                        GH_Beam gh = goo as GH_Beam;
                        if (gh != null)
                            name = gh.Value.Name;
                    }
                    // Covers an unsupported input type and an element whose name is empty. Either
                    // case warns and sets no output.
                    if (string.IsNullOrEmpty(name))
                    {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Unrecognized Element");
                        return;
                    }
                    // The constructor arguments run name, override kind, value, then whether the
                    // element was a list.
                    ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite ow = new ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite(name, nature, value, sel);
                    DA.SetData(0, new GH_SAPDesignSteelEurocodeDesignOverWrites(ow));
                }
            }
        }
        /// <summary>
        /// This GUID must stay fixed so saved definitions find this component.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{64C683F8-3BE4-4C80-9B90-8CCA450FC631}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
