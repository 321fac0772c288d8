/*
 * Configures a nonlinear static case in the program. ApplyToModel creates the case, then
 * ApplySettings writes geometric nonlinearity, initial case, solution and target force options,
 * hinge unloading and mass source. After that come load application control, saved results and the
 * pattern loads. The staged construction case also calls ApplySettings after creating its own kind
 * of case, so ApplySettings needs a case already defined under Name. Optional parts left null are
 * skipped.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Nonlinear static case: geometric nonlinearity, initial case, load application, solution
    /// and target force control, hinge unloading, mass source and the states saved.
    /// </summary>
    public class SAPLoadCaseNonLinear : SAPLoadCase
    {
        internal SAPGeometricNonLinearity GeometricNonLinearity = SAPGeometricNonLinearity.PDelta;
        internal SAPLoadCaseNonLinear InitialCase = null;
        internal SAPFullLoadApplicationControl LoadControl = null;
        internal SAPNonLinearSolutionOptions SolutionOptions = null;
        internal SAPTargetForceOptions TargetForce = null;
        internal SAPHingeUnloading HingeUnloading = SAPHingeUnloading.zeroUnload;
        internal SAPMassSource MassSource = null;
        public SAPResultsSavedOptions mResultsSaved = null;

        public SAPLoadCaseNonLinear(string name) : base(name) { }
        /// <summary>
        /// Passes no mass source on to the full constructor.
        /// </summary>
        public SAPLoadCaseNonLinear(string name, SAPGeometricNonLinearity geometry, SAPLoadCaseNonLinear initial, SAPFullLoadApplicationControl control, SAPNonLinearSolutionOptions solution, SAPTargetForceOptions target, SAPHingeUnloading unloading, List<SAPLoadPattern> patterns, List<double> factors)
            : this(name, geometry, initial, control, solution, target, unloading, null, patterns, factors) { }
        public SAPLoadCaseNonLinear(string name, SAPGeometricNonLinearity geometry, SAPLoadCaseNonLinear initial, SAPFullLoadApplicationControl control, SAPNonLinearSolutionOptions solution, SAPTargetForceOptions target, SAPHingeUnloading unloading, SAPMassSource massSource, List<SAPLoadPattern> patterns, List<double> factors)
            : base(name, patterns ?? new List<SAPLoadPattern>(), factors ?? new List<double>())
        {
            GeometricNonLinearity = geometry;
            InitialCase = initial;
            LoadControl = control;
            SolutionOptions = solution;
            TargetForce = target;
            HingeUnloading = unloading;
            MassSource = massSource;
        }
        public override string ToString()
        {
            return "NL (" + Name + ")";
        }
        /// <summary>
        /// Sets the settings shared by every nonlinear case on the case already defined.
        /// </summary>
        internal void ApplySettings(cSapModel Model, double m)
        {
            cCaseStaticNonlinear c = Model.LoadCases.StaticNonlinear;
            c.SetGeometricNonlinearity(Name, (int)GeometricNonLinearity);
            if (InitialCase != null)
                c.SetInitialCase(Name, InitialCase.Name);
            if (SolutionOptions != null)
                SolutionOptions.Apply(Model, Name);
            if (TargetForce != null)
                TargetForce.Apply(Model, Name);
            // For non-negative values the enum value is folded into the range 1 to 3: 0 gives 1, 2
            // gives 3, and 3 wraps back to 1.
            c.SetHingeUnloading(Name, (int)HingeUnloading % 3 + 1);
            if (MassSource != null)
                c.SetMassSource(Name, MassSource.Name);
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseStaticNonlinear c = Model.LoadCases.StaticNonlinear;
            // The case must exist under Name before any of the settings below refer to it.
            c.SetCase(Name);
            ApplySettings(Model, m);
            if (LoadControl != null)
                LoadControl.Apply(Model, Name, m);
            if (mResultsSaved != null)
                mResultsSaved.Apply(Model, Name);
            // SetLoads is called only when LoadArrays reports at least one pattern, so a case with
            // no patterns gets no load call.
            int n = LoadArrays(out string[] types, out string[] names, out double[] factors);
            if (n > 0)
                c.SetLoads(Name, n, ref types, ref names, ref factors);
            return true;
        }
    }
}
