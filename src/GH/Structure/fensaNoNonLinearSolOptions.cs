/*
 * A Grasshopper component that packs ten nonlinear solver limits and tolerances into a
 * SAPNonLinearSolutionOptions, output as GH_NonLinearSolutionOptions for other components to
 * consume. It derives from GH_Component, not ggGHComp, and allocates nothing through pelnoVan, so
 * it needs no ClearData override. Every input has a default, so the options object is normally
 * produced even with nothing wired.
 */
using System;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using ZenviNia.GH;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Creates Non Linear Solution Control options for non linear analysis
    /// </summary>
    public class fensaNoNonLinearSolOptions : GH_Component
    {
        public fensaNoNonLinearSolOptions() : base(ggGH.mPref + "NonLinearSolutionControl", "ggNLSC", "Non Linear Solution Control", ggGH.mGHCat, ggGH.mGHSubCat + "Loads") { }
        /// <summary>
        /// The tertiary section holds option builders like this one, ahead of the quarternary load
        /// case components.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddIntegerParameter("Maximum Total Steps per Stage", "S", "Maximum Total Steps per Stage", GH_ParamAccess.item, 200);
            pManager.AddIntegerParameter("Maximum Null(Zero) Steps per Stage", "N", "Maximum Null(Zero) Steps per Stage", GH_ParamAccess.item, 50);
            pManager.AddIntegerParameter("Maximum Constant-Stiff Iterations per Step", "I", "Maximum Constant-Stiff Iterations per Step", GH_ParamAccess.item, 10);
            pManager.AddIntegerParameter("Maximum Newton-Raphson Iterations per Step", "N", "Maximum Newton-Raphson Iterations per Step", GH_ParamAccess.item, 40);
            pManager.AddNumberParameter("Iteration Convergence Tolerance (Relative)", "C", "Iteration Convergence Tolerance (Relative)", GH_ParamAccess.item, 0.0001);
            pManager.AddBooleanParameter("Use Event to Event Stepping", "E", "Use Event to Event Stepping", GH_ParamAccess.item, true);
            pManager.AddNumberParameter("Event Lumping Tolerance (Relative)", "L", "Event Lumping Tolerance (Relative)", GH_ParamAccess.item, 0.01);
            pManager.AddIntegerParameter("Maximum Line Searches per Iteration", "S", "Maximum Line Searches per Iteration", GH_ParamAccess.item, 20);
            pManager.AddNumberParameter("Line Search Acceptance Tolerance (Relative)", "L", "Line Search Acceptance (Relative)", GH_ParamAccess.item, 0.1);
            pManager.AddNumberParameter("Line Search Step Factor", "S", "Line Search Step Factor", GH_ParamAccess.item, 1.618);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("SolutionControl", "C", "SolutionControl", GH_ParamAccess.item);
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            // The values are read as goo wrappers and unwrapped with .Value only once every read
            // has succeeded.
            GH_Integer maxSteps = null, maxNullSteps = null, maxConstStiffIter = null, maxNewtonIter = null, maxLineSearches = null;
            GH_Number convTol = null, eventTol = null, lineSearchTol = null, lineSearchFactor = null;
            GH_Boolean eventStepping = null;
            // The && chain stops at the first failed read, so a single input that yields no data
            // suppresses the whole output rather than falling back to a default.
            if (DA.GetData(0, ref maxSteps) && DA.GetData(1, ref maxNullSteps) && DA.GetData(2, ref maxConstStiffIter) && DA.GetData(3, ref maxNewtonIter) && DA.GetData(4, ref convTol) && DA.GetData(5, ref eventStepping) && DA.GetData(6, ref eventTol) && DA.GetData(7, ref maxLineSearches) && DA.GetData(8, ref lineSearchTol) && DA.GetData(9, ref lineSearchFactor))
            {
                // The constructor arguments follow input indices 0 to 9 exactly, so reordering the
                // inputs means reordering this call too.
                GH_NonLinearSolutionOptions opt = new GH_NonLinearSolutionOptions(
                    new SAPNonLinearSolutionOptions(maxSteps.Value, maxNullSteps.Value, maxConstStiffIter.Value, maxNewtonIter.Value, convTol.Value, eventStepping.Value, eventTol.Value, maxLineSearches.Value, lineSearchTol.Value, lineSearchFactor.Value));
                DA.SetData(0, opt);

            }
        }

        /// <summary>
        /// Adds nothing beyond the base serialization.
        /// </summary>
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("{A2203D33-142D-4425-B31D-1B4E96D72A43}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mBeamAtt; } }
    }
}
