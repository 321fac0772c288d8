/*
 * A Grasshopper component that builds modal and directional combination settings for a response
 * spectrum case and outputs them as GH_ResponseSpectrumOptions. The two combination types are
 * entered as integers whose choices come from the names of two enums on
 * SAPResponseSpectrumModalCombOptions. Every input is optional with a default, so a solve always
 * yields an options object.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates Response Spectrum options for modal and directional combination type
    /// </summary>
    public class fensaNoResponseSpectrumOptions : GH_Component
    {
        public fensaNoResponseSpectrumOptions() : base(ggGH.mPref + "ResponseSpectrumOptions", "ggRSO", "Modal and directional Response Spectrum Analysis combination options", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // The enum names are used twice: appended to the input description and handed to
            // ggGHBasic.setIntParameterWithEnum.
            string[] enumString = Enum.GetNames(typeof(SAPResponseSpectrumModalCombOptions.ModalCombType));
            // The default of 0 is cast to the enum's value 0 in SolveInstance.
            pManager.AddIntegerParameter("Modal Combination Type", "T", "Modal combination type" + ggGHBasic.summarizeEnum(enumString), GH_ParamAccess.item, 0);
            // pManager[0] is the integer input just added, so the as-cast to Param_Integer matches
            // it.
            ggGHBasic.setIntParameterWithEnum(pManager[0] as Param_Integer, enumString);
            pManager.AddNumberParameter("F1", "F1", "The GMC f1 factor [cyc/s]. This item applies only when Combinational Type = GMC", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("F2", "F2", "The GMC f2 factor [cyc/s]. This item applies only when Combinational Type = GMC", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("td", "td", "The td factor [s]. This item applies only when Combinational Type = Double sum", GH_ParamAccess.item, 60);


            string[] enumString2 = Enum.GetNames(typeof(SAPResponseSpectrumModalCombOptions.DirectionalCombination));
            pManager.AddIntegerParameter("Direction Combination Type", "T", "Directional combination type" + ggGHBasic.summarizeEnum(enumString2), GH_ParamAccess.item, 0);
            // Index 4 is the directional type, because the three GMC and td numbers were added at
            // indices 1 to 3.
            ggGHBasic.setIntParameterWithEnum(pManager[4] as Param_Integer, enumString2);
            pManager.AddNumberParameter("Scale Factor", "SF", "Directional combination scale factor. This item applies only when directional Combination Type = Absolute", GH_ParamAccess.item, 1);
            
            // With all six optional, SolveInstance runs even when nothing is wired.
            pManager[0].Optional = pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = true;

        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Analysis Options", "O", "Solver Options", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // These locals repeat the registered defaults, so a failed read keeps the same value
            // an unwired input would give.
            int modalCombType = 0;
            double f1 = 1, f2 = 0, tD = 60;
            int dirCombination = 0;
            double scale = 1;
            DA.GetData(0, ref modalCombType);
            DA.GetData(1, ref f1);
            DA.GetData(2, ref f2);
            DA.GetData(3, ref tD);
            DA.GetData(4, ref dirCombination);
            DA.GetData(5, ref scale);
            // The casts from int to the two enums do not check that the integer names a declared
            // member; F1, F2 and td are passed whatever the modal type is.
            GH_ResponseSpectrumOptions op = new GH_ResponseSpectrumOptions(new SAPResponseSpectrumModalCombOptions((SAPResponseSpectrumModalCombOptions.ModalCombType)modalCombType, f1, f2, tD, (SAPResponseSpectrumModalCombOptions.DirectionalCombination)dirCombination, scale));
            DA.SetData(0, op);
        }

        /// <summary>
        /// Only defers to the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{C1BAC083-BA13-4CB0-BE2F-3BEA778BDCCF}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
