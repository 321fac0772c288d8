/*
 * Component that turns four inputs into a SAPResultsSavedOptions object and outputs it wrapped in
 * GH_ResultsSavedOptions, keeping no state between solves.
 */
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;

namespace ZenviNia.GH.Structure
{
    public class fensaNoResultsSavedOptions : GH_Component
    {
        public fensaNoResultsSavedOptions() 
            : base(ggGH.mPref + "ResultsSavedOptions", "ggRSO", "Results Saved Options", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.secondary; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // Every input has a default, so a disconnected input still supplies a value: no
            // multi-step saving, 10 minimum and 100 maximum saved states, and positive only.
            pManager.AddBooleanParameter("Save Multiple Steps", "S", "Save Multiple Steps", GH_ParamAccess.item, false);
            pManager.AddIntegerParameter("Min Saved States", "Min", "Min Saved States", GH_ParamAccess.item, 10);
            pManager.AddIntegerParameter("Max Saved States", "Max", "Acceleration Factor", GH_ParamAccess.item, 100);
            pManager.AddBooleanParameter("Positive Only", "P", "Positive Only", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Results Saved Opts", "O", "Results Saved Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // Each GetData call writes straight into a field and its return value is ignored. An
            // input that yields no data leaves that field at the value the constructor gave it,
            // and an output is produced on every solve.
            SAPResultsSavedOptions r = new SAPResultsSavedOptions();
            DA.GetData(0, ref r.mSaveMultiple);
            DA.GetData(1, ref r.mMinSavedStates);
            DA.GetData(2, ref r.mMaxSavedStates);
            DA.GetData(3, ref r.mPositiveOnly);
            DA.SetData(0, new GH_ResultsSavedOptions(r));
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            // Only base serialization is written, since the component has no fields of its own to
            // store.
            return base.Write(writer);
        }
        public override System.Guid ComponentGuid
        {
            get { return new Guid("{A30E9CD8-28C0-4153-9983-71226D759C0A}"); }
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
