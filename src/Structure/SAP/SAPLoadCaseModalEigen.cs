/*
 * Configures an eigenvector modal case in a SAP2000 model. ApplyToModel creates the case by name,
 * then sets the mode counts, the eigen parameters, the optional initial case and the applied
 * loads, in that order, with each call keyed by Name. The applied-load arrays are all built from
 * the same list in the same order, so index i in every array describes the same load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A modal load case where eigenvectors are generated
    /// </summary>
    public class SAPLoadCaseModalEigen : SAPLoadCaseModal
    {
        /// <summary>
        /// EigenShift and EigenCutoff start at 0, and only Convergence has a non-zero default.
        /// </summary>
        internal double EigenShift, EigenCutoff, Convergence = 1E-09;
        internal bool AllowEigenShift = true;
        public SAPLoadCaseModalEigen() { }
        public SAPLoadCaseModalEigen(string name) : base(name) { }
        public SAPLoadCaseModalEigen(string name, int maxModes, int minModes, double eigenShift, double eigenCutoff, double convergence, bool allowEigenShift, SAPLoadCase initial, List<SAPModalCaseAppliedLoad> appliedLoads)
            : base(name, maxModes, minModes, initial, appliedLoads) { EigenShift = eigenShift; EigenCutoff = eigenCutoff; Convergence = convergence; AllowEigenShift = allowEigenShift; }
        /// <summary>
        /// Every occurrence of DEFAULT_MODAL is removed from the name, so "DEFAULT_MODAL" shows as
        /// "EIG ()" and "MODAL2" shows as "EIG (MODAL2)".
        /// </summary>
        public override string ToString()
        {
            return "EIG (" + Name.Replace("DEFAULT_MODAL", "") + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            Model.LoadCases.ModalEigen.SetCase(Name);
            // mMaxModes and mMinModes go through unchanged to the mode-count call in that order.
            Model.LoadCases.ModalEigen.SetNumberModes(Name, mMaxModes, mMinModes);
            // The boolean is sent as an integer flag: 1 when eigen shifting is allowed and 0
            // otherwise.
            Model.LoadCases.ModalEigen.SetParameters(Name, EigenShift, EigenCutoff, Convergence, AllowEigenShift ? 1 : 0);
            if (mInitialCase != null)
                Model.LoadCases.ModalEigen.SetInitialCase(Name, mInitialCase.Name);
            // Loads are sent only when at least one exists, and the dpr array comes before sfact
            // in the SetLoads argument order.
            if (mAppliedLoads.Count > 0)
            {
                string[] typ = mAppliedLoads.Select(x => x.mLoadType.ToString()).ToArray();
                string[] loadname = mAppliedLoads.Select(x => x.BuildDescription()).ToArray();
                bool[] sfact = mAppliedLoads.Select(x => x.mStaticCorrection).ToArray();
                double[] dpr = mAppliedLoads.Select(x => x.mDynamicParRatio).ToArray();
                Model.LoadCases.ModalEigen.SetLoads(Name, mAppliedLoads.Count, ref typ, ref loadname, ref dpr, ref sfact);
            }
            return true;
        }
    }
}
