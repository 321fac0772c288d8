/*
 * Builds an NZ 3404 steel design code object in Grasshopper, using the same input layout as the AS
 * 4100 component. Eighteen inputs are registered in a fixed order: enum choices, capacity factors,
 * deflection settings, load and ratio limits, and an optional overwrite list at index 17.
 * SolveInstance constructs a SAPDesignSteelNZ3404 from the overwrites, copies each remaining input
 * onto its fields by position, and outputs it wrapped in a GH_DesignCode. Adding or reordering an
 * input means updating both the registration and every index read in SolveInstance.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using System;
using System.Collections.Generic;
using System.Drawing;

using ZenviNia.Structure;
using static  ZenviNia.Structure.Design.SAPDesignSteelNZ3404;
using ZenviNia.Structure.Design;

namespace ZenviNia.GH.Structure
{
    public class fensaNoDesignSteelNZ3404 : ggGHCompStructureDesign
    {
        public fensaNoDesignSteelNZ3404() : base(ggGH.mPref + "SteelDesignNZ3404", "ggSDNZ3404", "Steel Design NZ 3404-1997")
        { }
        /// <summary>
        /// One generic output at index 0 receives the wrapped design code.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Design Code", "D", "Steel Design Code NZ3404", GH_ParamAccess.item);
        }
        /// <summary>
        /// Places the component in the sixth exposure group of its panel.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.senary; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // For each enum input, the names are summarized into the description, a member cast to
            // int is the default, and the just-added parameter is retrieved by position for
            // setIntParameterWithEnum.
            string[] strs = Enum.GetNames(typeof(MultiResponse));
            pManager.AddIntegerParameter("MultiResponse", "M", "MultiResponse" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)MultiResponse.Envelope);
            // The index here has to match the order of addition, since pManager[n] is looked up by
            // position.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(FramingType));
            pManager.AddIntegerParameter("FramingType", "T", "FramingType" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)FramingType.ARM);
            ggGHBasic.setIntParameterWithEnum(pManager[1] as Param_Integer, strs);
            strs = Enum.GetNames(typeof(AnalysisMethod));
            pManager.AddIntegerParameter("AnalysisMethod", "A", "AnalysisMethod" + ggGHBasic.summarizeEnum(strs), GH_ParamAccess.item, (int)AnalysisMethod.Elastic);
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
            // Each limit is read as L/Value, so a default of 120 on a 3600 mm span allows 3600 /
            // 120 = 30 mm.
            pManager.AddNumberParameter("DLDeflectionLimit", "D", "DL deflection limit, L/Value", GH_ParamAccess.item, 120);
            pManager.AddNumberParameter("SDLLLDeflectionLimit", "S", "SDL + LL deflection limit, L/Value", GH_ParamAccess.item, 120);
            pManager.AddNumberParameter("LLDeflectionLimit", "L", "LL deflection limit, L/Value", GH_ParamAccess.item, 500);
            pManager.AddNumberParameter("TotalDeflectionLimit", "T", "Total deflection limit, L/Value", GH_ParamAccess.item, 250);
            pManager.AddNumberParameter("CamberLimit", "C", "Total camber limit, L/Value", GH_ParamAccess.item, 250);
            pManager.AddNumberParameter("PatternLiveLoadFactor", "P", "Pattern live load factor", GH_ParamAccess.item, SAPDesignSteelAS4100.mDefaultPatternLLF);
            pManager.AddNumberParameter("DemandCapacityRatioLimit", "L", "Demand/capacity ratio limit", GH_ParamAccess.item, SAPDesignSteelAS4100.mDCRatioLimit);
            pManager.AddGenericParameter("DesignOverWrites", "O", "Design Over Writes", GH_ParamAccess.list);
            // The overwrite list has no default data, so without this flag the component would not
            // solve until overwrites were wired in.
            Params.Input[17].Optional = true;
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            int i = 0;
            // When nothing is connected, the list stays empty and the constructor receives an
            // empty list of overwrites.
            List<GH_SAPDesignSteelNZ3404DesignOverWrites> gh_ow = new List<GH_SAPDesignSteelNZ3404DesignOverWrites>();
            DA.GetDataList(17, gh_ow);
            // The overwrite values are unwrapped from their Grasshopper wrappers here, and this
            // constructor is their only way into the design object.
            SAPDesignSteelNZ3404 ds = new SAPDesignSteelNZ3404(gh_ow.ConvertAll(x => x.Value));
            MultiResponse mr = MultiResponse.Envelope;
            // i is reused for all four enum inputs but read only after a successful GetData, so
            // the default declared just above survives when no data arrives.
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
            // The nested AnalysisMethod type is qualified with SAPDesignSteelNZ3404, which ties
            // this choice to the design class being built.
            SAPDesignSteelNZ3404.AnalysisMethod analysisMethod = SAPDesignSteelNZ3404.AnalysisMethod.Elastic;
            if (DA.GetData(2, ref i))
            {
                try { analysisMethod = (SAPDesignSteelNZ3404.AnalysisMethod)i; }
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
            // Passing ds fields by ref requires them to stay fields rather than properties. A
            // GetData that finds no data leaves the constructor's value in place.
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
        /// This GUID identifies the component in saved files and must not change or collide with
        /// another component's.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("{28332011-D315-410F-BDFB-8D1983318BC5}"); } }
        protected override Bitmap Icon { get { return Properties.Resources.props; } }
    }
}
