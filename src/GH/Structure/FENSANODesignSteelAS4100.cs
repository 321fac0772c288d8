/*
 * Builds an AS 4100 steel design code object in Grasshopper from a fixed set of inputs.
 * RegisterInputParams declares four enum-backed integers, five capacity factors, a deflection
 * switch, five span-ratio limits, a pattern live load factor, a demand/capacity limit and an
 * optional list of per-element overwrites. SolveInstance reads the inputs back by the same
 * positional indexes, creates a SAPDesignSteelAS4100 from the overwrites and assigns every other
 * setting onto its fields. It then emits the result wrapped in a GH_DesignCode, so input order and
 * the indexes in SolveInstance must change together.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Collections.Generic;
using System.Drawing;

using ZenviNia.Structure;
using static  ZenviNia.Structure.Design.SAPDesignSteelAS4100;
using ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignSteelAS4100 : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelAS4100() : base(ggGH.mPref + "SteelDesignAS4100", "ggSDAS4100", "Steel Design AS 4100-1998")
        { }
        /// <summary>
        /// The single generic output at index 0 is filled only by the last step of SolveInstance.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Steel Design Code AS4100", GH_ParamAccess.item);
        }
        /// <summary>
        /// Puts the component in the sixth exposure group of its panel, the same group the other
        /// design components here use.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Each enum input follows one pattern: the enum names go into the description, the
            // default is one member cast to int, and the parameter just added is fetched back by
            // index for setIntParameterWithEnum.
            string[] strs = Enum.GetNames(typeof(MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "M", "MultiResponse" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)MultiResponse.Envelope);
            // This index must equal the position of the parameter added on the line above, so
            // inserting an input earlier would shift every later pManager[n].
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(FramingType));
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)FramingType.ARM);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(SAPDesignSteelAS4100.AnalysisMethod));
            pManager.AddIntegerParameter("AnalysisMethod", "A", "AnalysisMethod" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)SAPDesignSteelAS4100.AnalysisMethod.Elastic);
            ggGHBasic.setIntParameterWithEnum(pManager[2] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(SteelType));
            pManager.AddIntegerParameter("SteelType", "S", "SteelType" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)SteelType.Welded_320to450MPa);
            ggGHBasic.setIntParameterWithEnum(pManager[3] as Param_Integer, strs);
            pManager.AddNumberParameter("PhiBending", "B", "Capacity factor, Phi Bending", GH_ParamAccess.item, SAPDesignSteelAS4100.mPhiB);
            pManager.AddNumberParameter("PhiCompression", "C", "Capacity factor, Phi Compression", GH_ParamAccess.item, SAPDesignSteelAS4100.mPhiC);
            pManager.AddNumberParameter("PhiTension", "T", "Capacity factor, Phi Tension", GH_ParamAccess.item, SAPDesignSteelAS4100.mPhiT);
            pManager.AddNumberParameter("PhiTensFr", "F", "Capacity factor, Phi Tension Fracture", GH_ParamAccess.item, SAPDesignSteelAS4100.mPhiTF);
            pManager.AddNumberParameter("PhiShear", "S", "Capacity factor, Phi Shear", GH_ParamAccess.item, SAPDesignSteelAS4100.mPhiS);
            pManager.AddBooleanParameter("Deflection", "D", "Consider Deflection", GH_ParamAccess.item, true);
            // The limits are span divisors: with a value of 250, a 6000 mm member is limited to
            // 6000 / 250 = 24 mm.
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 120);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 120);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 500);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 250);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 250);
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, SAPDesignSteelAS4100.mDefaultPatternLLF);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, SAPDesignSteelAS4100.mDCRatioLimit);
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            // Index 17 is the overwrite list, the only input without a default value, so marking
            // it optional lets the component solve with nothing connected.
            Params.Input[17].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int i = 0;
            // An unconnected optional list leaves gh_ow empty, and the design object is then built
            // from an empty overwrite list.
            List<GH_SAPDesignSteelAS4100DesignOverWrites> gh_ow = new List<GH_SAPDesignSteelAS4100DesignOverWrites>();
            DA.GetDataList(17, gh_ow);
            // The overwrites are unwrapped from their goo and enter the design object only through
            // this constructor call.
            SAPDesignSteelAS4100 ds = new SAPDesignSteelAS4100(gh_ow.ConvertAll(x => x.Value));
            MultiResponse mr = MultiResponse.Envelope;
            // The shared i is read only when GetData succeeds, so a value left from an earlier
            // input is never used, and with no data the Envelope default stays.
            if (DA.GetData(0, ref i))
            {
                try { mr = (MultiResponse)i; }
                catch (Exception) { }
            }
            ds.mMultiResponse = mr;
            FramingType ft = FramingType.ARM;
            if (DA.GetData(1, ref i))
            {
                try { ft = (FramingType)i; }
                catch (Exception) { }
            }
            ds.mFramingType = ft;
            SAPDesignSteelAS4100.AnalysisMethod analysisMethod = SAPDesignSteelAS4100.AnalysisMethod.Elastic;
            if (DA.GetData(2, ref i))
            {
                try { analysisMethod = (SAPDesignSteelAS4100.AnalysisMethod)i; }
                catch (Exception) { }
            }
            ds.mAnalysisMethod = analysisMethod;
            SteelType steelType = SteelType.Welded_320to450MPa;
            if (DA.GetData(3, ref i))
            {
                try { steelType = (SteelType)i; }
                catch (Exception) { }
            }
            ds.mSteelType = steelType;
            // These inputs are written straight into fields passed by ref, which C# allows only
            // for fields and not for properties. If GetData finds no data, the field keeps the
            // value the constructor set.
            DA.GetData(4, ref ds.mPhiBending);
            DA.GetData(5, ref ds.mPhiCompression);
            DA.GetData(6, ref ds.mPhiTension);
            DA.GetData(7, ref ds.mPhiTensionFracture);
            DA.GetData(8, ref ds.mPhiShear);
            DA.GetData(9, ref ds.mConsiderDeflection);
            DA.GetData(10, ref ds.mDeflectionDLLimit);
            DA.GetData(11, ref ds.mDeflectionSDLLLLimit);
            DA.GetData(12, ref ds.mDeflectionLLLimit);
            DA.GetData(13, ref ds.mDeflectionLimit);
            DA.GetData(14, ref ds.mCamberLimit);
            DA.GetData(15, ref ds.mPatternLiveLoadFactor);
            DA.GetData(16, ref ds.mDemandCapacityFactor);
            DA.SetData(0, new GH_DesignCode(ds));
        }
        /// <summary>
        /// Grasshopper stores this GUID in saved definitions to find the component, so it must stay
        /// fixed and differ from every other component's.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{BBC2BEB4-8714-439C-86B7-FD7351C8DADC}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
