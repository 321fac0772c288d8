/*
 * Collects shell (area) results from a SAP2000 model into one result set per requested quantity,
 * in three ResultsExtract2d subclasses: derived stresses, projected forces and moments, and
 * derived forces and moments. Each constructor stores flags for the quantities wanted.
 * ExtractAreaValues then creates a ResultSet2dElements for each enabled flag and walks mElements
 * once. For each shell it reads the results through AreaStressResult.ReadAreaStress or
 * AreaForceResult.ReadAreaForce, appends the shell's value list and node list to every enabled
 * set, and widens that set's running max and min. GetResultCombo from the base class runs first
 * and supplies the combo name the reads start from.
 */
using ZenviNia.Structure.SAP;
using SAP2000v1;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Extracts stress quantities for shells: max, min, von Mises and the SMaxAvg list, which is
    /// stored in the set named by the shear flag.
    /// </summary>
    public class ResultsExtract2dDerivedStress : ResultsExtract2d
    {
        /// <summary>
        /// Each flag decides whether a result set is created and filled in ExtractAreaValues. Only
        /// the constructor taking booleans sets them; the parameterless constructor leaves them all
        /// false.
        /// </summary>
        internal bool ShowMax;
        internal bool ShowMin;
        internal bool ShowShear;
        internal bool ShowVonMises;
        internal bool ShowReserved;
        public ResultsExtract2dDerivedStress() : base() { }
        /// <summary>
        /// The von Mises flag comes before the shear flag in the parameter list, so callers must
        /// pass them in that order even though the fields are assigned shear first.
        /// </summary>
        public ResultsExtract2dDerivedStress(List<int> elements, int resultcase, bool max, bool min, bool vonMises, bool shear, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            ShowMax = max; ShowMin = min;
            ShowShear = shear; ShowVonMises = vonMises;
        }
        /// <summary>
        /// This class and both classes below return null here; results come only from
        /// ExtractAreaValues.
        /// </summary>
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase) { return null; }
        /// <summary>
        /// Returns one ResultSet2dElements per enabled flag, in the order max, min, von Mises,
        /// shear, whatever the order the values are filled in later. With no flags set, the loop
        /// still reads every shell but the list comes back empty.
        /// </summary>
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            List<object> result = new List<object>();
            string combo = "";
            // Fills combo by reference before any set is created, so every set is built with the
            // name from GetResultCombo, not the one returned by later reads.
            GetResultCombo(model, ref combo);
            // Each local stays null unless its flag is true, and it is dereferenced below only
            // under that same flag.
            ResultSet2dElements? tMax = null, tMin = null, tVM = null, tShear = null;
            if (ShowMax)
            {
                // The fourth argument is joined from the load case, the unit and two table
                // strings; all four stress sets use the same joined text.
                tMax = new ResultSet2dElements(mElements, combo, StringTable.Get(7175), loadcase + StringTable.Get(7176) + unit + StringTable.Get(7190));
                result.Add(tMax);
            }
            if (ShowMin)
            {
                tMin = new ResultSet2dElements(mElements, combo, StringTable.Get(7187), loadcase + StringTable.Get(7176) + unit + StringTable.Get(7190));
                result.Add(tMin);
            }
            if (ShowVonMises)
            {
                tVM = new ResultSet2dElements(mElements, combo, StringTable.Get(7198), loadcase + StringTable.Get(7176) + unit + StringTable.Get(7190));
                result.Add(tVM);
            }
            if (ShowShear)
            {
                tShear = new ResultSet2dElements(mElements, combo, StringTable.Get(7215), loadcase + StringTable.Get(7176) + unit + StringTable.Get(7190));
                result.Add(tShear);
            }
            // Every element index is visited once, and a shell that fails is skipped after a
            // message. Each set's mResults and mNodes therefore stay the same length as each other
            // but can be shorter than mElements.
            foreach (int i2 in mElements)
            {
                // A null entry writes a message and skips the shell, so none of the sets gets an
                // entry for it.
                SAPArea? shellObj = mSAP.AnalysisData.Shells[i2];
                if (shellObj == null)
                    ggBasic.printMessage("Error reading stresses from shell " + i2 + StringTable.Get(611) + combo);
                else
                {
                    // The read uses the current value of combo, which after the first successful
                    // shell is the name that shell's result reported.
                    AreaStressResult data = AreaStressResult.ReadAreaStress(model, mSAP, shellObj, combo);
                    if (data == null)
                        ggBasic.printMessage("Error reading stresses from shell " + shellObj.mName + StringTable.Get(611) + combo);
                    else
                    {
                        // Carries the name from this result into the next shell's read. The sets
                        // already hold the earlier string, because reassigning a local does not
                        // change them.
                        combo = data.Name;
                        // ToList makes one new list per shell, and every enabled set for this
                        // shell holds that same list instance.
                        List<int> nodes = shellObj.mNodes.ToList();

                        if (ShowMax)
                        {
                            // Options.mGlobal picks the top list when true and the bottom list
                            // when false. The von Mises branch below makes the same choice.
                            List<double> maxgGlobalResult = Options.mGlobal ? data.SMaxTop : data.SMaxBottom;
                            // When Options.mSI is set, ConvertAll builds a new list of absolute
                            // values, so {-3, 2} becomes {3, 2} and the set's minimum becomes 2,
                            // not -3. Otherwise the list returned by data is added unchanged.
                            if (Options.mSI)
                                maxgGlobalResult = maxgGlobalResult.ConvertAll(x => Math.Abs(x));
                            // mResults and mNodes are appended together, so index k in each refers
                            // to the same shell.
                            tMax.mResults.Add(maxgGlobalResult);
                            tMax.mNodes.Add(nodes);
                            // The running max and min start from whatever the set holds after
                            // construction. Enumerable.Max and Min throw on an empty list, so
                            // every list read must have at least one value.
                            tMax.mMax = Math.Max(tMax.mMax, maxgGlobalResult.Max());
                            tMax.mMin = Math.Min(tMax.mMin, maxgGlobalResult.Min());
                        }
                        if (ShowMin)
                        {
                            List<double> mingGlobalResult = Options.mGlobal ? data.SMinTop : data.SMinBottom;
                            if (Options.mSI)
                                mingGlobalResult = mingGlobalResult.ConvertAll(x => Math.Abs(x));
                            tMin.mResults.Add(mingGlobalResult);
                            tMin.mNodes.Add(nodes);
                            tMin.mMax = Math.Max(tMin.mMax, mingGlobalResult.Max());
                            tMin.mMin = Math.Min(tMin.mMin, mingGlobalResult.Min());
                        }
                        if (ShowVonMises)
                        {
                            List<double> VMGlobalResult = Options.mGlobal ? data.SVmTop : data.SVmBottom;
                            if (Options.mSI)
                                VMGlobalResult = VMGlobalResult.ConvertAll(x => Math.Abs(x));
                            tVM.mResults.Add(VMGlobalResult);
                            tVM.mNodes.Add(nodes);
                            tVM.mMax = Math.Max(tVM.mMax, VMGlobalResult.Max());
                            tVM.mMin = Math.Min(tVM.mMin, VMGlobalResult.Min());
                        }
                        if (ShowShear)
                        {
                            // Unlike the other three, this list does not depend on
                            // Options.mGlobal.
                            List<double> shearResult = data.SMaxAvg;
                            if (Options.mSI)
                                shearResult = shearResult.ConvertAll(x => Math.Abs(x));
                            tShear.mResults.Add(shearResult);
                            tShear.mNodes.Add(nodes);
                            tShear.mMax = Math.Max(tShear.mMax, shearResult.Max());
                            tShear.mMin = Math.Min(tShear.mMin, shearResult.Min());
                        }
                    }
                }
            }
            // The sets are returned even when no shell was read, in which case they have no
            // entries.
            return result;
        }
    }
    /// <summary>
    /// Extracts the eight shell force and moment components F11, F22, F12, M11, M22, M12, V13 and
    /// V23, each behind its own flag.
    /// </summary>
    public class ResultsExtract2dProjectForces : ResultsExtract2d
    {
        internal bool ShowF11;
        internal bool ShowF22;
        internal bool ShowF12;
        internal bool ShowM11;
        internal bool ShowM22;
        internal bool ShowM12;
        internal bool ShowV13;
        internal bool ShowV23;
        public ResultsExtract2dProjectForces() : base() { }
        /// <summary>
        /// The eight flags follow the component order of the signature, and each is stored in the
        /// field of the same name.
        /// </summary>
        public ResultsExtract2dProjectForces(List<int> elements, int resultcase, bool f11, bool f22, bool f12, bool m11, bool m22, bool m12, bool v13, bool v23, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            ShowF11 = f11; ShowF22 = f22; ShowF12 = f12;
            ShowM11 = m11; ShowM22 = m22; ShowM12 = m12;
            ShowV13 = v13; ShowV23 = v23;
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase) { return null; }
        /// <summary>
        /// Builds the sets in the fixed order F11, F22, F12, M11, M22, M12, V13, V23, then fills
        /// them shell by shell in that same order.
        /// </summary>
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            List<object> result = new List<object>();
            string combo = "";
            GetResultCombo(model, ref combo);
            ResultSet2dElements? result_f11 = null, result_f22 = null, result_f12 = null, result_m11 = null, result_m22 = null, result_m12 = null, result_v13 = null, result_v23 = null;
            if (ShowF11)
            {
                // The force and shear sets get the unit alone as their fourth argument.
                result_f11 = new ResultSet2dElements(mElements, combo, "F11", unit); result.Add(result_f11);
            }
            if (ShowF22)
            {
                result_f22 = new ResultSet2dElements(mElements, combo, "F22", unit); result.Add(result_f22);
            }
            if (ShowF12)
            {
                result_f12 = new ResultSet2dElements(mElements, combo, "F12", unit); result.Add(result_f12);
            }
            if (ShowM11)
            {
                // The three moment sets get the unit followed by the load case as their fourth
                // argument.
                result_m11 = new ResultSet2dElements(mElements, combo, "M11", unit + loadcase); result.Add(result_m11);
            }
            if (ShowM22)
            {
                result_m22 = new ResultSet2dElements(mElements, combo, "M22", unit + loadcase); result.Add(result_m22);
            }
            if (ShowM12)
            {
                result_m12 = new ResultSet2dElements(mElements, combo, "M12", unit + loadcase); result.Add(result_m12);
            }
            if (ShowV13)
            {
                result_v13 = new ResultSet2dElements(mElements, combo, "V13", unit); result.Add(result_v13);
            }
            if (ShowV23)
            {
                result_v23 = new ResultSet2dElements(mElements, combo, "V23", unit); result.Add(result_v23);
            }
            // Uses the same skip rules as the stress class, so the entry count per set equals the
            // number of shells whose reads succeeded.
            foreach (int i in mElements)
            {
                SAPArea? shellObj = mSAP.AnalysisData.Shells[i];
                // A missing shell is reported with only its index, then skipped.
                if (shellObj == null) { ggBasic.printMessage("Extract2d " + i); continue; }
                AreaForceResult? data = AreaForceResult.ReadAreaForce(model, mSAP, shellObj, combo);
                // A failed force read is skipped without a message, so nothing but the shorter
                // result lists shows it.
                if (data == null) continue;
                // As in the stress class, the reported name replaces combo for the next shell's
                // read.
                combo = data.Name;
                List<int> nodes = shellObj.mNodes.ToList();
                // Each of the eight blocks below follows the same steps: take the component list,
                // optionally take absolute values, append values and the shared node list, and
                // widen the running max and min.
                if (ShowF11)
                {
                    List<double> tf11 = data.F11;
                    if (Options.mSI)
                        tf11 = tf11.ConvertAll(x => Math.Abs(x));
                    result_f11.mResults.Add(tf11);
                    result_f11.mNodes.Add(nodes);
                    result_f11.mMax = Math.Max(result_f11.mMax, tf11.Max());
                    result_f11.mMin = Math.Min(result_f11.mMin, tf11.Min());
                }
                if (ShowF22)
                {
                    List<double> tf22 = data.F22;
                    if (Options.mSI)
                        tf22 = tf22.ConvertAll(x => Math.Abs(x));
                    result_f22.mResults.Add(tf22);
                    result_f22.mNodes.Add(nodes);
                    result_f22.mMax = Math.Max(result_f22.mMax, tf22.Max());
                    result_f22.mMin = Math.Min(result_f22.mMin, tf22.Min());
                }
                if (ShowF12)
                {
                    List<double> tf12 = data.F12;
                    if (Options.mSI)
                        tf12 = tf12.ConvertAll(x => Math.Abs(x));
                    result_f12.mResults.Add(tf12);
                    result_f12.mNodes.Add(nodes);
                    result_f12.mMax = Math.Max(result_f12.mMax, tf12.Max());
                    result_f12.mMin = Math.Min(result_f12.mMin, tf12.Min());
                }
                if (ShowM11)
                {
                    List<double> tm11 = data.M11;
                    if (Options.mSI)
                        tm11 = tm11.ConvertAll(x => Math.Abs(x));
                    result_m11.mResults.Add(tm11);
                    result_m11.mNodes.Add(nodes);
                    result_m11.mMax = Math.Max(result_m11.mMax, tm11.Max());
                    result_m11.mMin = Math.Min(result_m11.mMin, tm11.Min());
                }
                if (ShowM22)
                {
                    List<double> tm22 = data.M22;
                    if (Options.mSI)
                        tm22 = tm22.ConvertAll(x => Math.Abs(x));
                    result_m22.mResults.Add(tm22);
                    result_m22.mNodes.Add(nodes);
                    result_m22.mMax = Math.Max(result_m22.mMax, tm22.Max());
                    result_m22.mMin = Math.Min(result_m22.mMin, tm22.Min());
                }
                if (ShowM12)
                {
                    List<double> tm12 = data.M12;
                    if (Options.mSI)
                        tm12 = tm12.ConvertAll(x => Math.Abs(x));
                    result_m12.mResults.Add(tm12);
                    result_m12.mNodes.Add(nodes);
                    result_m12.mMax = Math.Max(result_m12.mMax, tm12.Max());
                    result_m12.mMin = Math.Min(result_m12.mMin, tm12.Min());
                }
                if (ShowV13)
                {
                    List<double> tv13 = data.V13;
                    if (Options.mSI)
                        tv13 = tv13.ConvertAll(x => Math.Abs(x));
                    result_v13.mResults.Add(tv13);
                    result_v13.mNodes.Add(nodes);
                    result_v13.mMax = Math.Max(result_v13.mMax, tv13.Max());
                    result_v13.mMin = Math.Min(result_v13.mMin, tv13.Min());
                }
                if (ShowV23)
                {
                    List<double> tv23 = data.V23;
                    if (Options.mSI)
                        tv23 = tv23.ConvertAll(x => Math.Abs(x));
                    result_v23.mResults.Add(tv23);
                    result_v23.mNodes.Add(nodes);
                    result_v23.mMax = Math.Max(result_v23.mMax, tv23.Max());
                    result_v23.mMin = Math.Min(result_v23.mMin, tv23.Min());
                }
            }
            // Returns the enabled sets, in construction order.
            return result;
        }
    }
    /// <summary>
    /// Extracts derived force and moment quantities for shells from the same force result read as
    /// the projected components.
    /// </summary>
    public class ResultsExtract2dDerivedForces : ResultsExtract2d
    {
        internal bool ShowFmax;
        internal bool ShowFmin;
        internal bool ShowFvm;
        internal bool ShowMmax;
        internal bool ShowMmin;
        internal bool ShowMvmax;
        public ResultsExtract2dDerivedForces() : base() { }
        /// <summary>
        /// The six flags map to fields in parameter order: fmax, fmin, fVM, mmax, mmin, mvmax.
        /// </summary>
        public ResultsExtract2dDerivedForces(List<int> elements, int resultcase, bool fmax, bool fmin, bool fVM, bool mmax, bool mmin, bool mvmax, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, opt, combo, mb)
        {
            ShowFmax = fmax; ShowFmin = fmin; ShowFvm = fVM;
            ShowMmax = mmax; ShowMmin = mmin; ShowMvmax = mvmax;
        }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase) { return null; }
        /// <summary>
        /// Builds the enabled sets, then fills them from one AreaForceResult per shell. The
        /// returned order is fmax, fmin, fVM, mmax, mmin, mvmax.
        /// </summary>
        internal override List<object> ExtractAreaValues(cSapModel model, string unit, string loadcase)
        {
            List<object> result = new List<object>();
            string combo = "";
            GetResultCombo(model, ref combo);
            ResultSet2dElements? tMaxF = null, tMinF = null, tVMF = null, tMaxM = null, tMinM = null, tMxM = null;
            if (ShowFmax)
            {
                // The three force sets get the load case alone as their fourth argument. The three
                // moment sets below get the load case followed by the unit.
                tMaxF = new ResultSet2dElements(mElements, combo, "fmax", loadcase);
                result.Add(tMaxF);
            }
            if (ShowFmin)
            {
                tMinF = new ResultSet2dElements(mElements, combo , "fmin", loadcase);
                result.Add(tMinF);
            }
            if (ShowFvm)
            {
                tVMF = new ResultSet2dElements(mElements, combo , "fVM", loadcase);
                result.Add(tVMF);
            }
            if (ShowMmax)
            {
                tMaxM = new ResultSet2dElements(mElements, combo , "mmax", loadcase + unit);
                result.Add(tMaxM);
            }
            if (ShowMmin)
            {
                tMinM = new ResultSet2dElements(mElements, combo , "mmin", loadcase + unit);
                result.Add(tMinM);
            }
            if (ShowMvmax)
            {
                tMxM = new ResultSet2dElements(mElements, combo , "mvmax", loadcase + unit);
                result.Add(tMxM);
            }
            foreach (int i2 in mElements)
            {
                SAPArea? shellObj = mSAP.AnalysisData.Shells[i2];
                // A missing shell is reported with its index and skipped. A null read further down
                // is skipped silently, as in the projected-force class.
                if (shellObj == null) { ggBasic.printMessage("Extract2d " + i2); continue; }
                AreaForceResult? data = AreaForceResult.ReadAreaForce(model, mSAP, shellObj, combo);
                if (data != null)
                {
                    // As in the other classes, later shells are read with the name this result
                    // reports.
                    combo = data.Name;
                    List<int> nodes = shellObj.mNodes.ToList();

                    // Min is filled before max here, which has no effect on output: the sets are
                    // independent, and their order in the returned list was fixed when they were
                    // created.
                    if (ShowFmin)
                    {
                        List<double> mingGlobalResult = data.FMin;
                        if (Options.mSI)
                            mingGlobalResult = mingGlobalResult.ConvertAll(x => Math.Abs(x));
                        tMinF.mResults.Add(mingGlobalResult);
                        tMinF.mNodes.Add(nodes);
                        tMinF.mMax = Math.Max(tMinF.mMax, mingGlobalResult.Max());
                        tMinF.mMin = Math.Min(tMinF.mMin, mingGlobalResult.Min());
                    }
                    if (ShowFmax)
                    {
                        List<double> maxgGlobalResult = data.FMax;
                        if (Options.mSI)
                            maxgGlobalResult = maxgGlobalResult.ConvertAll(x => Math.Abs(x));
                        tMaxF.mResults.Add(maxgGlobalResult);
                        tMaxF.mNodes.Add(nodes);
                        tMaxF.mMax = Math.Max(tMaxF.mMax, maxgGlobalResult.Max());
                        tMaxF.mMin = Math.Min(tMaxF.mMin, maxgGlobalResult.Min());
                    }
                    if (ShowFvm)
                    {
                        List<double> VMGlobalResult = data.FVm;
                        if (Options.mSI)
                            VMGlobalResult = VMGlobalResult.ConvertAll(x => Math.Abs(x));
                        tVMF.mResults.Add(VMGlobalResult);
                        tVMF.mNodes.Add(nodes);
                        tVMF.mMax = Math.Max(tVMF.mMax, VMGlobalResult.Max());
                        tVMF.mMin = Math.Min(tVMF.mMin, VMGlobalResult.Min());
                    }
                    if (ShowMmax)
                    {
                        List<double> maxgGlobalResult = data.MMax;
                        if (Options.mSI)
                            maxgGlobalResult = maxgGlobalResult.ConvertAll(x => Math.Abs(x));
                        tMaxM.mResults.Add(maxgGlobalResult);
                        tMaxM.mNodes.Add(nodes);
                        tMaxM.mMax = Math.Max(tMaxM.mMax, maxgGlobalResult.Max());
                        tMaxM.mMin = Math.Min(tMaxM.mMin, maxgGlobalResult.Min());
                    }
                    if (ShowMmin)
                    {
                        List<double> mingGlobalResult = data.MMin;
                        if (Options.mSI)
                            mingGlobalResult = mingGlobalResult.ConvertAll(x => Math.Abs(x));
                        tMinM.mResults.Add(mingGlobalResult);
                        tMinM.mNodes.Add(nodes);
                        tMinM.mMax = Math.Max(tMinM.mMax, mingGlobalResult.Max());
                        tMinM.mMin = Math.Min(tMinM.mMin, mingGlobalResult.Min());
                    }
                    if (ShowMvmax)
                    {
                        // The set under the mvmax flag takes its values from data.VMax.
                        List<double> VMGlobalResult = data.VMax;
                        if (Options.mSI)
                            VMGlobalResult = VMGlobalResult.ConvertAll(x => Math.Abs(x));
                        tMxM.mResults.Add(VMGlobalResult);
                        tMxM.mNodes.Add(nodes);
                        tMxM.mMax = Math.Max(tMxM.mMax, VMGlobalResult.Max());
                        tMxM.mMin = Math.Min(tMxM.mMin, VMGlobalResult.Min());
                    }
                }
            }
            // Returns the enabled sets, whose entries cover only the shells that were read
            // successfully.
            return result;
        }
    }
}
