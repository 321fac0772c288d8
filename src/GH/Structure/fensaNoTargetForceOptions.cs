/*
 * Component that packs iteration, tolerance, acceleration and continue-on-failure settings into a
 * SAPTargetForceOptions object and outputs it wrapped in GH_TargetForceOptions, keeping no state
 * between solves.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace ZenviNia.GH.Structure
{
    public class fensaNoTargetForceOptions : GH_Component
    {
        public fensaNoTargetForceOptions() 
            : base(ggGH.mPref + "TargetForceOptions", "ggTFO", "Target Force Options", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Defaults are 10 iterations per stage, a relative tolerance of 0.01, an acceleration
            // factor of 1, and stopping when the analysis does not converge.
            pManager.AddIntegerParameter("Maximum Iterations per Stage", "I", "Maximum Iterations per Stage", GH_ParamAccess.item, 10);
            pManager.AddNumberParameter("Convergence Tolerance (Relative)", "C", "Convergence Tolerance (Relative)", GH_ParamAccess.item, 0.01);
            pManager.AddNumberParameter("Acceleration Factor", "A", "Acceleration Factor", GH_ParamAccess.item, 1);
            pManager.AddBooleanParameter("Continue Analysis if No Convergence", "C", "Continue Analysis if No Convergence", GH_ParamAccess.item, false);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Target Force Options", "O", "Target Force Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The wrappers start as null and are dereferenced only after all four GetData calls
            // succeed, which the condition below checks together; if any input yields no data, no
            // output is set.
            GH_Integer ghI = null;
            GH_Number ghTol = null, ghAccel = null;
            GH_Boolean ghCont = null;
            if (DA.GetData(0, ref ghI) && DA.GetData(1, ref ghTol) && DA.GetData(2, ref ghAccel) && DA.GetData(3, ref ghCont))
            {
                // The constructor takes the tolerance before the iteration count, the reverse of
                // the input order, so keep the arguments matched when editing.
                SAPTargetForceOptions opts = new SAPTargetForceOptions(ghTol.Value, ghI.Value, ghAccel.Value, ghCont.Value);
                DA.SetData(0, new GH_TargetForceOptions(opts));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only base serialization is written.
            return base.Write(writer);
        }
        public override System.Guid ComponentGuid
        {
            get { return new Guid("{5CDD4973-C4BC-4c4f-8B88-722A6A2039BD}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mBeamAtt;
            }
        }
    }
}
