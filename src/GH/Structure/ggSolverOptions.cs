/*
 * Grasshopper components that assemble a SAPSolverOptions object from enum-valued integer inputs
 * and an optional stiffness load case, and output it wrapped as GH_SolverOptions for the solver
 * component. The current component also accepts parallel runs, maximum response file size and
 * thread count, and applies each only when it is supplied. It rejects a run count outside 0 to 8.
 * The hidden variant takes a forced 32-bit flag instead of those counts.
 */
using System;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel;
using Rhino.Geometry;
using System.Drawing;
using ZenviNia.Structure;
using SAP = ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Current solver options component; inputs 0 and 1 carry the nature and process, inputs 2 to 4
    /// carry the counts, and input 5 carries the stiffness load case.
    /// </summary>
    public class fensaNoSolverOptions : GH_Component 
    {
        public fensaNoSolverOptions() : base(ggGH.mPref + "Solver Options", "ggSO", "Solver Options", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.secondary;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            // Enum names supply both the description summary and the named values on each integer
            // input; both inputs default to 0.
            string[] vals = Enum.GetNames(typeof(SAP.SAPSolverOptions.Nature));
            pManager.AddIntegerParameter("Solver Nature", "N", "Solver Nature " + ggGHBasic.summarizeEnum(vals), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum((pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer), vals);
            vals = Enum.GetNames(typeof(SAP.SAPSolverOptions.Process));
            pManager.AddIntegerParameter("Solver Process", "P", "Solver Process " + ggGHBasic.summarizeEnum(vals), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum((pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer), vals);
            pManager.AddIntegerParameter("Runs", "R", "Number of Parallel Runs, 0 to 8", GH_ParamAccess.item);
            pManager.AddIntegerParameter("File", "F", "Maximum Response File", GH_ParamAccess.item);
            pManager.AddIntegerParameter("Threads", "T", "NumberParallelRuns", GH_ParamAccess.item);
            pManager.AddGenericParameter("Stiffness Load Cases", "L", "Stiffness Load Case", GH_ParamAccess.item);
            IGH_Param parRuns = pManager[2];
            IGH_Param parFile = pManager[3];
            // Inputs 4 and 5 are made optional first; the next line copies pManager[4].Optional,
            // which is now true, to runs and file, so all of inputs 2 to 5 end up optional.
            pManager[4].Optional = pManager[5].Optional = true;
            parFile.Optional = parRuns.Optional = pManager[4].Optional;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAP.SAPSolverOptions.Nature nature = 0;
            SAP.SAPSolverOptions.Process proc = 0;
            GH_AnalysisCase aLoadCase = null;
            // The -1 starting values are never assigned to the options; each count is copied only
            // when its input supplies data.
            int val = 0, numCores = 0, respFile = -1, numThreads = -1;
            // Output is produced only when both input 0 and input 1 yield data; their defaults
            // normally guarantee this.
            if(DA.GetData(0, ref val))
            {
                try
                {
                    nature = (SAP.SAPSolverOptions.Nature)val;
                }
                catch { }
                if (DA.GetData(1, ref val))
                {
                    try
                    {
                        proc = (SAP.SAPSolverOptions.Process)val;
                    }
                    catch { }
                    SAP.SAPLoadCase aCase = null;
                    // Without a connected case, aCase stays null and is passed to the constructor
                    // as such.
                    if(DA.GetData(5, ref aLoadCase) && aLoadCase != null)
                        aCase = (SAP.SAPLoadCase)aLoadCase.Value;
                    // The options are constructed before the counts are read, so any supplied
                    // count overrides whatever the constructor set.
                    SAP.SAPSolverOptions so = new SAP.SAPSolverOptions(nature, proc, aCase);
                    if(DA.GetData(2, ref numCores))
                    {
                        // The accepted range is 0 to 8 inclusive; for example, 9 raises an error
                        // and returns without setting output 0.
                        if (numCores < 0 || numCores > 8)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid number of parallel runs nominated as " + numCores.ToString() + ", should be between 0 and 8");
                            return;
                        }
                        so.NumberParallelRuns = numCores;
                    }
                    // The response file size and thread count are copied as given, with no range
                    // check.
                    if (DA.GetData(3, ref respFile))
                        so.MaximumSizeResponseFile = respFile;
                    if (DA.GetData(4, ref numThreads))
                        so.NumberAnalysisThreads = numThreads;
                    GH_SolverOptions go = new GH_SolverOptions(so);
                    DA.SetData(0, go);
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("d53fd4d3-f942-463e-be13-64a348e86c1e"); 
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
    /// <summary>
    /// Earlier variant registered under the same name and nickname. GH_Exposure.hidden keeps it off
    /// the component toolbar while it can still be solved.
    /// </summary>
    public class fensaNoSolverOptions2_OBSOLETE : GH_Component
    {
        public fensaNoSolverOptions2_OBSOLETE() : base(ggGH.mPref + "Solver Options", "ggSO", "Solver Options", ggGH.mGHCat, ggGH.mGHSubCat + "Solver") { }
        public override GH_Exposure Exposure => GH_Exposure.hidden;
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            string[] vals = Enum.GetNames(typeof(SAP.SAPSolverOptions.Nature));
            pManager.AddIntegerParameter("Solver Nature", "N", "Solver Nature " + ggGHBasic.summarizeEnum(vals), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum((pManager[0] as Grasshopper.Kernel.Parameters.Param_Integer), vals);
            vals = Enum.GetNames(typeof(SAP.SAPSolverOptions.Process));
            pManager.AddIntegerParameter("Solver Process", "P", "Solver Process " + ggGHBasic.summarizeEnum(vals), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum((pManager[1] as Grasshopper.Kernel.Parameters.Param_Integer), vals);
            // The 32-bit flag defaults to false, so input 2 normally supplies a value.
            pManager.AddBooleanParameter("Force 32 Bit Solver", "F", "Force 32 Bit Solver", GH_ParamAccess.item, false);
            pManager.AddGenericParameter("Stiffness Load Cases", "L", "Stiffness Load Case", GH_ParamAccess.item);
            pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Solver Options", "O", "Solver Options", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            SAP.SAPSolverOptions.Nature nature = 0;
            SAP.SAPSolverOptions.Process proc = 0;
            Grasshopper.Kernel.Types.GH_Boolean bForce32 = new Grasshopper.Kernel.Types.GH_Boolean(false);
            GH_AnalysisCase aLoadCase = null;
            int val = 0;
            if (DA.GetData(0, ref val))
            {
                try
                {
                    nature = (SAP.SAPSolverOptions.Nature)val;
                }
                catch { }
                if (DA.GetData(1, ref val))
                {
                    try
                    {
                        proc = (SAP.SAPSolverOptions.Process)val;
                    }
                    catch { }
                    // Output is produced only if input 2 yields data, after inputs 0 and 1 have.
                    if (DA.GetData(2, ref bForce32))
                    {
                        SAP.SAPLoadCase aCase = null;
                        if (DA.GetData(3, ref aLoadCase) && aLoadCase != null)
                            aCase = (SAP.SAPLoadCase)aLoadCase.Value;
                       
                        // The flag is applied through an object initializer after the constructor
                        // runs, so it overrides any m32BitSolver value the constructor set.
                        GH_SolverOptions go = new GH_SolverOptions(new SAP.SAPSolverOptions(nature, proc, aCase){ m32BitSolver = bForce32.Value});
                        DA.SetData(0, go);
                    }
                }
            }
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        { return base.Write(writer); }
        public override Guid ComponentGuid => new Guid("908f046a-8bf6-4073-a98c-d7c18cc7d4b3");
        protected override System.Drawing.Bitmap Icon => ggGH.mBeamAtt;
    }
}
