/*
 * Holds the target-force iteration settings of a nonlinear static case and writes them to the
 * named case through the program's load-case interface. The defaults are a tolerance of 0.01, at
 * most 10 iterations and an acceleration factor of 1, without continuing when there is no
 * convergence.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Target force iteration settings of a nonlinear case.
    /// </summary>
    public class SAPTargetForceOptions
    {
        internal double Tolerance = 0.01, Acceleration = 1;
        internal int MaxIterations = 10;
        internal bool ContinueIfNoConvergence = false;

        public SAPTargetForceOptions() { }
        public SAPTargetForceOptions(double tolerance, int maxIterations, double acceleration, bool continueIfNoConvergence)
        {
            Tolerance = tolerance;
            MaxIterations = maxIterations;
            Acceleration = acceleration;
            ContinueIfNoConvergence = continueIfNoConvergence;
        }
        internal int Apply(cSapModel model, string caseName)
        {
            return model.LoadCases.StaticNonlinear.SetTargetForceParameters(caseName, Tolerance, MaxIterations, Acceleration, ContinueIfNoConvergence);
        }
    }
}
