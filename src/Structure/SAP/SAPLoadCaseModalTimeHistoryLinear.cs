/*
 * Defines a linear modal time history case in the analysis program from the settings held in its
 * fields. ApplyToModel first creates the case under its name, then sets the modal case, motion,
 * time steps and constant damping. It adds damping overrides, interpolated damping or proportional
 * damping only when they are given. The applied loads become parallel arrays through the base
 * class, and time scale factors and arrival times are taken from the same list in the same order.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Linear modal time history case: modal case, initial case, motion type, steps, constant
    /// damping with optional overrides, interpolated or proportional damping, and applied loads.
    /// </summary>
    public class SAPLoadCaseModalTimeHistoryLinear : SAPLoadCase
    {
        public enum MOTIONTYPE { Transient, Periodic }
        internal double DampConstant = 0.05, StepSize = 0.1;
        internal string ModalCase = "", InitialCase = "";
        internal MOTIONTYPE Motion = MOTIONTYPE.Transient;
        internal int NumberSteps = 100;
        internal SAPTimeHistoryDampOverrides Overrides;
        internal SAPTimeHistoryInterpolatedData Interpolated;
        internal SAPTimeHistoryDampProportional Proportional;
        internal List<SAPResponseAnalysisAppliedLoad> AppliedLoads = new List<SAPResponseAnalysisAppliedLoad>();

        public SAPLoadCaseModalTimeHistoryLinear(string name, double damping, string modalCase, MOTIONTYPE motion, int numberSteps, double stepSize, SAPTimeHistoryDampOverrides overrides, SAPTimeHistoryInterpolatedData interpolated, SAPTimeHistoryDampProportional proportional, string initialCase, List<SAPResponseAnalysisAppliedLoad> loads)
            : base(name)
        {
            DampConstant = damping; ModalCase = modalCase; Motion = motion; NumberSteps = numberSteps; StepSize = stepSize;
            Overrides = overrides; Interpolated = interpolated; Proportional = proportional; InitialCase = initialCase;
            AppliedLoads.AddRange(loads);
        }
        public override string ToString()
        {
            return "MHL (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseModalHistoryLinear c = Model.LoadCases.ModHistLinear;
            // The case is created first so that each later call, which names it, finds it.
            c.SetCase(Name);
            c.SetModalCase(Name, ModalCase);
            if (!string.IsNullOrEmpty(InitialCase))
                c.SetInitialCase(Name, InitialCase);
            // The program counts motion types from 1, so Transient is sent as 1 and Periodic as 2.
            c.SetMotionType(Name, (int)Motion + 1);
            c.SetTimeStep(Name, NumberSteps, StepSize);
            c.SetDampConstant(Name, DampConstant);
            // Overrides without modes are skipped; the count sent is the number of modes, each
            // paired with the damping at the same index.
            if (Overrides != null && Overrides.Modes.Count > 0)
            {
                int[] modes = Overrides.Modes.ToArray();
                double[] d = Overrides.Damping.ToArray();
                c.SetDampOverrides(Name, modes.Length, ref modes, ref d);
            }
            if (Interpolated != null)
            {
                double[] t = Interpolated.Abscissa.ToArray(), d = Interpolated.Damping.ToArray();
                c.SetDampInterpolated(Name, (int)Interpolated.Type + 1, t.Length, ref t, ref d);
            }
            if (Proportional != null)
            {
                SAPTimeHistoryDampProportional p = Proportional;
                c.SetDampProportional(Name, (int)p.Type + 1, p.A, p.B, p.F1, p.F2, p.D1, p.D2);
            }
            // Translational accelerations are multiplied by m, so one with scale factor 2 and m of
            // 1000 is sent as 2000.
            int n = AppliedArrays(AppliedLoads, m, out string[] types, out string[] names, out string[] funcs, out double[] sf, out string[] csys, out double[] ang);
            double[] tf = AppliedLoads.Select(x => x.mTimeScaleFactor).ToArray(), at = AppliedLoads.Select(x => x.mArrivalTime).ToArray();
            // With no applied loads the call is left out.
            if (n > 0)
                c.SetLoads(Name, n, ref types, ref names, ref funcs, ref sf, ref tf, ref at, ref csys, ref ang);
            return true;
        }
    }
}
