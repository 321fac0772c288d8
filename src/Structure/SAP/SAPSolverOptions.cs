namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Solver settings of an analysis run: solver type, process, parallel runs, response file
    /// size, threads and the case whose stiffness is used.
    /// </summary>
    public class SAPSolverOptions
    {
        public enum Nature { Linear = 0, StaticLinear = 1, MultiThreaded = 2 }
        // Numbered from 0 without gaps: the pickers and integer inputs take a value as its row.
        public enum Process { Auto = 0, Main = 1, MultiThreaded = 2 }
        internal Nature MatrixSolver = Nature.MultiThreaded;
        internal Process ProcessOrdering = Process.MultiThreaded;
        public int NumberParallelRuns = 0;
        public int MaximumSizeResponseFile = 1024;
        public int NumberAnalysisThreads = 0;
        public bool m32BitSolver = false;
        internal string UseProfileSolver = "";

        public SAPSolverOptions() { }
        public SAPSolverOptions(Nature nature, Process process, SAPLoadCase stiffnessCase)
        {
            MatrixSolver = nature;
            ProcessOrdering = process;
            UseProfileSolver = stiffnessCase == null ? "" : stiffnessCase.Name;
        }
        public override string ToString()
        {
            return "Solver " + MatrixSolver.ToString() + " " + ProcessOrdering.ToString();
        }
    }
}
