/*
 * Grasshopper component that builds SAPSolverOptions from a solver nature, a solver process, a
 * 32-bit flag and an optional stiffness load case, and outputs it wrapped in GH_SolverOptions. The
 * nature and process inputs use the custom ParamSolveNatureType and ParamSolveProcessType
 * parameters, whose menu controls let the user pick a value without wiring one in. The component
 * is hidden, which keeps it loadable in existing definitions without offering it on the toolbar.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;

using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    using Forms;

    public class fensaNoSolverOptions_OBSOLETE : GH_Component
    {
        public fensaNoSolverOptions_OBSOLETE() : base(ggGH.mPref + "Solver Options", "ggSO", "Solver Options", ggGH.mGHCat, ggGH.mGHSubCat + "Solver")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            ParamSolveNatureType pCat = new ParamSolveNatureType();
            // Seeding the parameter with a default-constructed wrapper gives the input a value
            // even when nothing is wired or picked from its menu.
            pCat.SetPersistentData(new GH_SolveNatureType());
            pManager.AddParameter(pCat, "Solver Nature", "N", "Solver Nature", GH_ParamAccess.item);
            ParamSolveProcessType pPro = new ParamSolveProcessType();
            pPro.SetPersistentData(new GH_SolveProcessType());
            pManager.AddParameter(pPro, "Solver Process", "P", "Solver Process", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Force 32 Bit Solver", "F", "Force 32 Bit Solver", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Stiffness Load Cases", "L", "Stiffness Load Case", GH_ParamAccess.item);
            // Only the load case at index 3 may be left empty. The first three inputs must all
            // resolve before anything is output.
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_SolveNatureType nature = new GH_SolveNatureType();
            GH_SolveProcessType process = new GH_SolveProcessType();
            GH_Boolean force32 = new GH_Boolean(false);
            GH_AnalysisCase lc = null;
            // The && chain stops at the first input that fails to read, and in that case no
            // options are produced.
            if (DA.GetData(0, ref nature) && DA.GetData(1, ref process) && DA.GetData(2, ref force32))
            {
                SAPLoadCase lcase = null;
                // The wrapped value must be a SAPLoadCase, or the cast throws. Without a load
                // case, lcase stays null and the constructor receives null.
                if (DA.GetData(3, ref lc) && lc != null)
                    lcase = (SAPLoadCase)lc.Value;
                SAPSolverOptions opt = new SAPSolverOptions(nature.Value, process.Value, lcase);
                // The 32-bit flag is not a constructor argument, so it is set on the built object
                // before wrapping.
                opt.m32BitSolver = force32.Value;
                DA.SetData(0, new GH_SolverOptions(opt));
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return base.Write(writer); }
        public override Guid ComponentGuid { get { return new Guid("{DFE8E6BD-7F96-4b7d-BD5D-7BEBECBCE72B}"); } }
        override protected System.Drawing.Bitmap Icon { get { return (System.Drawing.Bitmap)ggGH.mBeamAtt; } }
    }
}
