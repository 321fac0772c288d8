/*
 * Defines a nonlinear staged construction case. ApplyToModel creates the staged case and reuses
 * the shared nonlinear settings. It then sets time dependent material use and the saved results
 * option, sends the stage definitions, and lets each stage write its own data under its one-based
 * number. It returns false if any stage update returns false.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Nonlinear staged construction case: the stages in order, which results are saved and
    /// whether time dependent material properties are used.
    /// </summary>
    public class SAPLoadCaseStagedConstruction : SAPLoadCaseNonLinear
    {
        // Numbered by position as its value lists show it; the program's option is the value plus one.
        public enum ResultsSaved { EndOfEachStage, MultipleStep }
        internal List<SAPStage> Stages = new List<SAPStage>();
        internal ResultsSaved SavedResults = ResultsSaved.MultipleStep;
        internal bool TimeDependentMaterials = true;

        public SAPLoadCaseStagedConstruction(string name, SAPGeometricNonLinearity geometry, SAPLoadCaseNonLinear initial, SAPNonLinearSolutionOptions solution, SAPTargetForceOptions target, SAPHingeUnloading unloading, SAPMassSource massSource, List<SAPStage> stages, ResultsSaved saved, bool timeDependent)
            : base(name, geometry, initial, null, solution, target, unloading, massSource, null, null)
        {
            if (stages != null)
                Stages.AddRange(stages);
            SavedResults = saved;
            TimeDependentMaterials = timeDependent;
        }
        public override string ToString()
        {
            return "STAGED (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseStaticNonlinearStaged c = Model.LoadCases.StaticNonlinearStaged;
            c.SetCase(Name);
            ApplySettings(Model, m);
            c.SetMaterialNonlinearity(Name, TimeDependentMaterials);
            // For example, MultipleStep at position 1 is sent as 2.
            c.SetResultsSaved(Name, (int)SavedResults + 1);
            int n = Stages.Count;
            double[] duration = Stages.Select(x => x.duration).ToArray();
            bool[] output = Stages.Select(x => x.output).ToArray();
            string[] labels = Stages.Select(x => x.Name).ToArray();
            // A null stage comment is sent as an empty string.
            string[] comments = Stages.Select(x => x.comment ?? "").ToArray();
            c.SetStageDefinitions_2(Name, n, ref duration, ref output, ref labels, ref comments);
            bool ok = true;
            for (int i = 0; i < n; i++)
                ok &= Stages[i].updateCOM(Model, Name, i + 1);
            return ok;
        }
    }
}
