/*
 * Packs proportional damping settings for time history load cases into a
 * SAPTimeHistoryDampProportional and outputs it wrapped in
 * GH_ModalTimeHistoryProportionalDampingData. The damping type decides which inputs matter:
 * coefficients a and b for direct specification, or two period or frequency points f1 and f2 with
 * damping d1 and d2. Unlike the load components, it derives from GH_Component directly, so it
 * registers nothing and does not override ClearData.
 */
using System;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure {
    public class ggSAPTHProportionalDampData : GH_Component {
        public ggSAPTHProportionalDampData()
          : base(ggGH.mPref+ "TimeHistoryProportionalDampData", "ggPDDTH", "Interpolated Damping Data Options for Time History Load Cases",
          ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        public override GH_Exposure Exposure => GH_Exposure.tertiary;
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            string[] names = Enum.GetNames(typeof(SAPTimeHistoryDampProportional.PROPORTIONALDAMPTYPE));
            // The type is an integer index into PROPORTIONALDAMPTYPE, listed in the description
            // from the enum names; the default 0 selects the first name.
            pManager.AddIntegerParameter("Damping Type", "T", "Proportional Damping Type: " + ggGHBasic.summarizeEnum(names), GH_ParamAccess.item, 0); ggGHBasic.setIntParameterWithEnum(pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer, names);

            pManager.AddNumberParameter("Damp a", "Da", "The mass proportional damping coefficient. This item applies only when DampType = Direct Spec", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Damp b", "Db", "The stiffness proportional damping coefficient. This item applies only when DampType = Direct Spec.", GH_ParamAccess.item, 0);
            // f1 and f2 default to 1 and 0.1, and d1 and d2 both default to 0, so without user
            // input both points carry zero damping.
            pManager.AddNumberParameter("Damp f1", "Df1", "This is the period or the frequency (depending on the value of the DampType item) for point 1. This item applies only when DampType = Damp by Period/Freq", GH_ParamAccess.item, 1);
            pManager.AddNumberParameter("Damp f2", "Df2", "This is the period or the frequency (depending on the value of the DampType item) for point 2. This item applies only when DampType = Damp by Period/Freq", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Damp d1", "Dd1", "This is the damping at point 1 (0 <= Dampd1 < 1). This item applies only when DampType = Damp by Period/Freq", GH_ParamAccess.item, 0);
            pManager.AddNumberParameter("Damp d2", "Dd2", "This is the damping at point 2 (0 <= Dampd2 < 1). This item applies only when DampType = Damp by Period/Freq", GH_ParamAccess.item, 0);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) {
            pManager.AddGenericParameter("TH Proportional Damp", "D", "Interpolated Damping Data for Time History Load Cases", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            double damp_a = 0, damp_b = 0, damp_f1 = 0, damp_f2 = 0, damp_d1 = 0, damp_d2 = 0;
            // Every input has a registered default, so no read gates the output: each solution
            // builds a new damping object, and a read that fails leaves its value at 0.
            int type = 0;DA.GetData(0, ref type);DA.GetData(1, ref damp_a);DA.GetData(2, ref damp_b);DA.GetData(3, ref damp_f1);DA.GetData(4, ref damp_f2);DA.GetData(5, ref damp_d1);DA.GetData(6, ref damp_d2);
            // The integer is cast straight to PROPORTIONALDAMPTYPE, and all six numbers are passed
            // whichever ones the chosen type uses.
            GH_ModalTimeHistoryProportionalDampingData gh = new GH_ModalTimeHistoryProportionalDampingData( new SAPTimeHistoryDampProportional((SAPTimeHistoryDampProportional.PROPORTIONALDAMPTYPE)type, damp_a, damp_b, damp_f1, damp_f2, damp_d1, damp_d2) );
            DA.SetData(0, gh);
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) {
            return base.Write(writer);
        }
        public override Guid ComponentGuid => new Guid("{641456F8-E72A-40BE-B764-A600D324AF39}");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
