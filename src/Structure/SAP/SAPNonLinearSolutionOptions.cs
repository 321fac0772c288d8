/*
 * Carries the step, iteration, tolerance and line search settings of a static nonlinear case and
 * writes them to the case of the given name. The parameterless constructor keeps the defaults
 * below, and the full constructor replaces every one of them.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Solution control of a nonlinear case.
    /// </summary>
    public class SAPNonLinearSolutionOptions
    {
        internal int MaxTotalSteps = 200, MaxNullSteps = 50, MaxConstStiffIter = 10, MaxNewtonIter = 40, MaxLineSearches = 20;
        internal double ConvergenceTol = 1E-04, EventTol = 0.01, LineSearchTol = 0.1, LineSearchFactor = 1.618;
        internal bool EventStepping = true;

        public SAPNonLinearSolutionOptions() { }
        public SAPNonLinearSolutionOptions(int maxSteps, int maxNullSteps, int maxConstStiffIter, int maxNewtonIter, double convTol, bool eventStepping, double eventTol, int maxLineSearches, double lineSearchTol, double lineSearchFactor)
        {
            MaxTotalSteps = maxSteps; MaxNullSteps = maxNullSteps; MaxConstStiffIter = maxConstStiffIter; MaxNewtonIter = maxNewtonIter;
            ConvergenceTol = convTol; EventStepping = eventStepping; EventTol = eventTol;
            MaxLineSearches = maxLineSearches; LineSearchTol = lineSearchTol; LineSearchFactor = lineSearchFactor;
        }
        internal int Apply(cSapModel model, string caseName)
        {
            // The arguments follow the constructor's order. The API return code comes back
            // unchanged, so callers test it for zero.
            return model.LoadCases.StaticNonlinear.SetSolControlParameters(caseName, MaxTotalSteps, MaxNullSteps, MaxConstStiffIter, MaxNewtonIter, ConvergenceTol, EventStepping, EventTol, MaxLineSearches, LineSearchTol, LineSearchFactor);
        }
    }
}
