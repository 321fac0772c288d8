/*
 * Provides a Grasshopper component that collects Eurocode 3 steel design settings from 26 inputs
 * and outputs them as one design-code object. RegisterInputParams fixes the order of the inputs,
 * and SolveInstance reads them back only by index. The two lists must therefore stay aligned:
 * inserting an input shifts every later index, including the override list at 25. SolveInstance
 * reads the version first and stops with a warning for the 1993 version. Otherwise it builds a
 * SAPDesignSteelEurocode from the version and the override list, copies each remaining input onto
 * its fields, and wraps the result in GH_DesignCode.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Rhino.Geometry;

using Design = ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Has the same display name and nickname as fensaNoDesignSteelEurocode3_OBSOLETE, so
    /// Grasshopper tells the two apart only by ComponentGuid.
    /// </summary>
    public class fensaNoDesignSteelEurocode3 : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelEurocode3() : base(ggGH.mPref + "SteelDesignEurocode3", "ggSDEC", "Steel Design Eurocode3")
        {
        }
        /// <summary>
        /// Output 0 is the only output and receives the GH_DesignCode built at the end of
        /// SolveInstance.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Steel Design Code Eurecode", GH_ParamAccess.item);
        }
        /// <summary>
        /// Places the component in the sixth section of its toolbar tab.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // The enum names serve twice: as text in the description and as the named value list
            // attached by setIntParameterWithEnum. The integer the user picks is later cast
            // straight to the enum by value.
            String[] options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.Version));
            // The hard-coded indexes pManager[0]..[4], [16] and [17] must match the registration
            // order, because AddIntegerParameter appends each input at the next position.
            pManager.AddIntegerParameter("Version", "V", "Version" + ggGHBasic.summarizeEnum(options)+ "Only Eurocode 3 2005 Implemented. Contact support@designtools.example for further options", GH_ParamAccess.item, 0);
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
            // Unlike the other enum inputs this one defaults to 1, so an unconnected input selects
            // whichever FramingType member has value 1. The NoSway fallback in SolveInstance
            // applies only when no data arrives at all.
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 1);
            (pManager[4] as Param_Integer).setIntParameterWithEnum(options);
            // Zero defaults are copied straight into the partial factor fields; no check here
            // rejects 0.
            pManager.AddNumberParameter("GammaM0", "M0", "Gamma M0", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("GammaM1", "M1", "Gamma M1", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("GammaM2", "M2", "Gamma M2", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("Deflection", "D", "Consider Deflection", GH_ParamAccess.item, true);
            // Deflection and camber limits are span ratios: a value of 360 stands for span divided
            // by 360.
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 0);
            // Defaults to -1, the only negative default among the inputs.
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, -1);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, 0);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.MultiResponse));
            // Registered at position 16; SolveInstance reads it with GetData(16).
            pManager.AddIntegerParameter("MultiResponse", "MR", "MultiResponse" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[16] as Param_Integer).setIntParameterWithEnum(options);
            options = Enum.GetNames(typeof(Design.SAPDesignSteelEurocode.ReliabilityClass));
            pManager.AddIntegerParameter("Reliability Class", "RC", "Reliability Class" + ggGHBasic.summarizeEnum(options), GH_ParamAccess.item, 0);
            (pManager[17] as Param_Integer).setIntParameterWithEnum(options);
            pManager.AddNumberParameter("Behaviour", "Q", "Behavior factor, q", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Omega", "O", "System overstrengthfactor, Omega", GH_ParamAccess.item, 0);
            pManager.AddBooleanParameter("PDelta", "P", "Consider P-Delta", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Torsion", "T", "Consider Torsion", GH_ParamAccess.item, true);
            // The field is mIgnoreSeismic, so true means seismic checks are ignored, and that is
            // the default.
            pManager.AddBooleanParameter("Seismic", "S", "Ignore Seismic", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Special Seismic", "S", "Ignore Special Seismic", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Plug Welded", "P", "Doubler plate is plug-welded", GH_ParamAccess.item, true);
            // Index 25 is the only optional input. When nothing is connected, the design object is
            // built with an empty override list.
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            pManager[25].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Reused for every integer input. Because each enum assignment sits inside its own if,
            // a failed read leaves the enum at its fallback and never reuses an earlier integer.
            int inp = 0;
            // If the version cannot be read, nothing is output and every other input is ignored.
            if (DA.GetData(0, ref inp))
            {
                Design.SAPDesignSteelEurocode.Version version = Design.SAPDesignSteelEurocode.Version.EN1993_1_1_2005;
                try { version = (Design.SAPDesignSteelEurocode.Version)inp; }
                catch (Exception) { }
                // Selecting the 1993 version leaves the output empty and shows a warning.
                if (version == Design.SAPDesignSteelEurocode.Version.EN1993_1_1_1993)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Eurocode 3-1993 not supported. Requests to support@designtools.example. Use 2005 instead");
                    return;
                }
                List<GH_SAPDesignSteelEurocodeDesignOverWrites> loss = new List<GH_SAPDesignSteelEurocodeDesignOverWrites>();
                // Each wrapper is unwrapped through Value before reaching the constructor; no
                // connected overrides gives an empty list.
                DA.GetDataList(25, loss);
                Design.SAPDesignSteelEurocode ds = new Design.SAPDesignSteelEurocode(version, loss.ConvertAll(x => x.Value));

                // UK is used only when the Country input yields no data.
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
                // These fields are passed by ref, so a failed read leaves each field at the value
                // the constructor gave it.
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

                // One local is shared by inputs 18 and 19; a field is assigned only when its own
                // read succeeds.
                double d = 0;
                if (DA.GetData(18, ref d))
                    ds.mBehaviourQ = d;

                if (DA.GetData(19, ref d))
                    ds.mOmega = d;

                // One local is shared by the five boolean inputs. Each field changes only on a
                // successful read, otherwise it keeps its constructor value.
                bool loadB = false;
                if (DA.GetData(20, ref loadB))
                    ds.mConsiderPDelta = loadB;
                if (DA.GetData(21, ref loadB))
                    ds.mConsiderTorsion = loadB;
                if (DA.GetData(22, ref loadB))
                    ds.mIgnoreSeismic = loadB;
                if (DA.GetData(23, ref loadB))
                    ds.mIgnoreSpecialSeismic = loadB;
                if (DA.GetData(24, ref loadB))
                    ds.mDoublePlatePlugWelded = loadB;
                DA.SetData(0, new GH_DesignCode(ds));
            }
        }
        /// <summary>
        /// This GUID is how saved definitions locate the component, so it must stay fixed.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("83f70f64-7d36-4846-bdaa-8fa4ba73992f"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
