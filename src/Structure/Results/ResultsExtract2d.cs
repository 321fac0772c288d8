/*
 * Abstract base for pulling shell (area) results from a SAP2000 model: it keeps the 2D result
 * option chosen at construction and leaves area extraction to subclasses. Three nested holders
 * cover stress, strain, and force/moment results. Each pairs a constructor that stores per-point
 * value lists with a static reader. The reader queries the matching SAP2000 shell results call for
 * one element by name, copies each returned value array into a new list, and returns null when the
 * call reports a nonzero code. The readers select no load case or combination themselves.
 */
using ZenviNia.Structure.SAP;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ZenviNia.Structure.Results
{
    /// <summary>Class to manage extracting 2d results such as Walls and Slabs</summary>
    public abstract class ResultsExtract2d : ResultsExtract
    {
        /// <summary>
        /// Set only by the parameterised constructor; the parameterless constructor leaves it at
        /// the type's default.
        /// </summary>
        internal Results2DOption Options;
        /// <summary>Constructor</summary>
        public ResultsExtract2d() : base()
        {
        }
        /// <summary>Constructor</summary>
        /// <param name="elements">the list of id of objects to have results extracted</param> 
        /// <param name="resultcase">the result case</param> 
        /// <param name="opt">the 2D options, either shell stress, shell strain or shell forces and moments</param> 
        /// <param name="combo">flag indicating whether the resultcase is a combo</param> 
        /// <param name="mb">the SAP model</param> 
        public ResultsExtract2d(List<int> elements, int resultcase, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, combo, mb)
        {
            Options = opt;
        }
        /// <summary>
        /// Each concrete 2D extractor supplies this, reading area results from the given cSapModel
        /// with the mass-length and force-length unit strings it is handed.
        /// </summary>
        internal abstract List<object> ExtractAreaValues(SAP2000v1.cSapModel cSapModel, string unit_mass_length, string unit_force_length);

        /// <summary>Shell stress results of an area</summary>
        internal class AreaStressResult
        {
            /// <summary>
            /// Holds the caller-supplied name, which can differ from the SAP area name the reader
            /// uses to query the API.
            /// </summary>
            internal string Name;
            /// <summary>
            /// Every list is copied from a parallel output array of the same API call, so entry k
            /// in all lists belongs to the same result row.
            /// </summary>
            internal List<double> S11Top, S22Top, S12Top, S11Bottom, S22Bottom, S12Bottom, SMaxTop;
            internal List<double> SMinTop, SMaxBottom, SMinBottom, SAngleTop, SAngleBottom, SVmTop, SVmBottom;
            internal List<double> S13Avg, S23Avg, SMaxAvg, SAngleAvg;
            /// <summary>
            /// Stores the given list references as they are; the reader passes freshly built lists,
            /// so no list is shared with the API arrays.
            /// </summary>
            internal AreaStressResult(string name, List<double> s11Top, List<double> s22Top, List<double> s12Top, List<double> s11Bottom, List<double> s22Bottom, List<double> s12Bottom, List<double> sMaxTop,
                List<double> sMinTop, List<double> sMaxBottom, List<double> sMinBottom, List<double> sAngleTop, List<double> sAngleBottom, List<double> sVmTop, List<double> sVmBottom,
                List<double> s13Avg, List<double> s23Avg, List<double> sMaxAvg, List<double> sAngleAvg)
            {
                Name = name;
                S11Top = s11Top; S22Top = s22Top; S12Top = s12Top; S11Bottom = s11Bottom; S22Bottom = s22Bottom; S12Bottom = s12Bottom; SMaxTop = sMaxTop;
                SMinTop = sMinTop; SMaxBottom = sMaxBottom; SMinBottom = sMinBottom; SAngleTop = sAngleTop; SAngleBottom = sAngleBottom; SVmTop = sVmTop; SVmBottom = sVmBottom;
                S13Avg = s13Avg; S23Avg = s23Avg; SMaxAvg = sMaxAvg; SAngleAvg = sAngleAvg;
            }
            /// <summary>
            /// Queries by area.m_Name but labels the result with name; returns null rather than
            /// throwing when the API call fails.
            /// </summary>
            internal static AreaStressResult ReadAreaStress(SAP2000v1.cSapModel sapModel, StructureAnalysisModel model, SAPArea area, string name)
            {
                // The count and these one-element arrays are only starting values passed by ref;
                // the call may replace them, and the lists are built from whatever arrays it
                // leaves.
                int numberResults = 1;
                string[] obj = new string[1], elm = new string[1], pointElm = new string[1], loadCase = new string[1], stepType = new string[1];
                double[] stepNum = new double[1];
                double[] s11Top = new double[1], s22Top = new double[1], s12Top = new double[1], sMaxTop = new double[1], sMinTop = new double[1], sAngleTop = new double[1], sVmTop = new double[1];
                double[] s11Bot = new double[1], s22Bot = new double[1], s12Bot = new double[1], sMaxBot = new double[1], sMinBot = new double[1], sAngleBot = new double[1], sVmBot = new double[1];
                double[] s13Avg = new double[1], s23Avg = new double[1], sMaxAvg = new double[1], sAngleAvg = new double[1];
                // Element item type makes the API treat area.m_Name as an element name. A return
                // of 0 is success. The object, element, point, case, step type and step number
                // arrays are filled but then dropped, so the result keeps only the stress values
                // and not which point or case each row came from.
                if (sapModel.Results.AreaStressShell(area.m_Name, SAP2000v1.eItemTypeElm.Element, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                    ref s11Top, ref s22Top, ref s12Top, ref sMaxTop, ref sMinTop, ref sAngleTop, ref sVmTop,
                    ref s11Bot, ref s22Bot, ref s12Bot, ref sMaxBot, ref sMinBot, ref sAngleBot, ref sVmBot,
                    ref s13Avg, ref s23Avg, ref sMaxAvg, ref sAngleAvg) == 0)
                    return new AreaStressResult(name, new List<double>(s11Top), new List<double>(s22Top), new List<double>(s12Top), new List<double>(s11Bot), new List<double>(s22Bot), new List<double>(s12Bot),
                        new List<double>(sMaxTop), new List<double>(sMinTop), new List<double>(sMaxBot), new List<double>(sMinBot), new List<double>(sAngleTop), new List<double>(sAngleBot),
                        new List<double>(sVmTop), new List<double>(sVmBot), new List<double>(s13Avg), new List<double>(s23Avg), new List<double>(sMaxAvg), new List<double>(sAngleAvg));
                // Any nonzero API return ends here, so callers must handle a null result.
                return null;
            }
        }

        /// <summary>Shell strain results of an area</summary>
        internal class AreaStrainResult
        {
            /// <summary>
            /// Caller-supplied label, independent of the SAP area name used for the query.
            /// </summary>
            internal string Name;
            /// <summary>
            /// Each list mirrors one output array of the strain call, index-aligned with the others
            /// by result row.
            /// </summary>
            internal List<double> Strain11Top, Strain22Top, Strain12Top, Strain11Bottom, Strain22Bottom, Strain12Bottom, StrainMaxTop;
            internal List<double> StrainMinTop, StrainMaxBottom, StrainMinBottom, StrainAngleTop, StrainAngleBottom, StrainVmTop, StrainVmBottom;
            internal List<double> Strain13Avg, Strain23Avg, StrainMaxAvg, StrainAngleAvg;
            internal AreaStrainResult(string name, List<double> strain11Top, List<double> strain22Top, List<double> strain12Top, List<double> strain11Bottom, List<double> strain22Bottom, List<double> strain12Bottom, List<double> strainMaxTop,
                List<double> strainMinTop, List<double> strainMaxBottom, List<double> strainMinBottom, List<double> strainAngleTop, List<double> strainAngleBottom, List<double> strainVmTop, List<double> strainVmBottom,
                List<double> strain13Avg, List<double> strain23Avg, List<double> strainMaxAvg, List<double> strainAngleAvg)
            {
                // List references are stored without copying.
                Name = name;
                Strain11Top = strain11Top; Strain22Top = strain22Top; Strain12Top = strain12Top; Strain11Bottom = strain11Bottom; Strain22Bottom = strain22Bottom; Strain12Bottom = strain12Bottom; StrainMaxTop = strainMaxTop;
                StrainMinTop = strainMinTop; StrainMaxBottom = strainMaxBottom; StrainMinBottom = strainMinBottom; StrainAngleTop = strainAngleTop; StrainAngleBottom = strainAngleBottom; StrainVmTop = strainVmTop; StrainVmBottom = strainVmBottom;
                Strain13Avg = strain13Avg; Strain23Avg = strain23Avg; StrainMaxAvg = strainMaxAvg; StrainAngleAvg = strainAngleAvg;
            }
            /// <summary>
            /// Same pattern as the stress reader, using the shell strain call instead.
            /// </summary>
            internal static AreaStrainResult ReadAreaStrain(SAP2000v1.cSapModel sapModel, StructureAnalysisModel model, SAPArea area, string name)
            {
                // Starting count and one-element arrays for the ref parameters; the API call may
                // replace all of them.
                int numberResults = 1;
                string[] obj = new string[1], elm = new string[1], pointElm = new string[1], loadCase = new string[1], stepType = new string[1];
                double[] stepNum = new double[1];
                double[] e11Top = new double[1], e22Top = new double[1], e12Top = new double[1], eMaxTop = new double[1], eMinTop = new double[1], eAngleTop = new double[1], eVmTop = new double[1];
                double[] e11Bot = new double[1], e22Bot = new double[1], e12Bot = new double[1], eMaxBot = new double[1], eMinBot = new double[1], eAngleBot = new double[1], eVmBot = new double[1];
                // The averaged transverse shear strains arrive in these arrays and are stored as
                // Strain13Avg, Strain23Avg, StrainMaxAvg and StrainAngleAvg.
                double[] g13Avg = new double[1], g23Avg = new double[1], gMaxAvg = new double[1], gAngleAvg = new double[1];
                // Element item type again; only a 0 return builds a result, and the
                // row-identifying arrays are discarded.
                if (sapModel.Results.AreaStrainShell(area.m_Name, SAP2000v1.eItemTypeElm.Element, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                    ref e11Top, ref e22Top, ref e12Top, ref eMaxTop, ref eMinTop, ref eAngleTop, ref eVmTop,
                    ref e11Bot, ref e22Bot, ref e12Bot, ref eMaxBot, ref eMinBot, ref eAngleBot, ref eVmBot,
                    ref g13Avg, ref g23Avg, ref gMaxAvg, ref gAngleAvg) == 0)
                    return new AreaStrainResult(name, new List<double>(e11Top), new List<double>(e22Top), new List<double>(e12Top), new List<double>(e11Bot), new List<double>(e22Bot), new List<double>(e12Bot),
                        new List<double>(eMaxTop), new List<double>(eMinTop), new List<double>(eMaxBot), new List<double>(eMinBot), new List<double>(eAngleTop), new List<double>(eAngleBot),
                        new List<double>(eVmTop), new List<double>(eVmBot), new List<double>(g13Avg), new List<double>(g23Avg), new List<double>(gMaxAvg), new List<double>(gAngleAvg));
                // Returned for any nonzero API code.
                return null;
            }
        }

        /// <summary>Shell force and moment results of an area</summary>
        internal class AreaForceResult
        {
            /// <summary>
            /// Caller-supplied label, not necessarily the SAP area name.
            /// </summary>
            internal string Name;
            /// <summary>
            /// Membrane force lists come first (including FVm), followed by moments; all are
            /// index-aligned by result row.
            /// </summary>
            internal List<double> F11, F22, F12, FMax, FMin, FAngle, FVm, M11, M22, M12, MMax;
            /// <summary>
            /// The shear lists V13, V23, VMax and VAngle complete the set, for 17 value lists in
            /// all.
            /// </summary>
            internal List<double> MMin, MAngle, V13, V23, VMax, VAngle;
            internal AreaForceResult(string name, List<double> f11, List<double> f22, List<double> f12, List<double> fMax, List<double> fMin, List<double> fAngle, List<double> fVm, List<double> m11,
                List<double> m22, List<double> m12, List<double> mMax, List<double> mMin, List<double> mAngle, List<double> v13,
                List<double> v23, List<double> vMax, List<double> vAngle)
            {
                // The seventeen lists are assigned in the same order as the constructor
                // parameters; callers must pass them in that order, since all share the type
                // List<double> and a swap would not fail to compile.
                Name = name;
                F11 = f11; F22 = f22; F12 = f12; FMax = fMax; FMin = fMin; FAngle = fAngle; FVm = fVm; M11 = m11;
                M22 = m22; M12 = m12; MMax = mMax; MMin = mMin; MAngle = mAngle; V13 = v13;
                V23 = v23; VMax = vMax; VAngle = vAngle;
            }
            /// <summary>
            /// Reads shell forces and moments for one element, returning null when the API call
            /// does not return 0.
            /// </summary>
            internal static AreaForceResult ReadAreaForce(SAP2000v1.cSapModel sapModel, StructureAnalysisModel model, SAPArea area, string name)
            {
                // Starting values for the ref arguments; the call may resize the arrays to the
                // real row count.
                int numberResults = 1;
                string[] obj = new string[1], elm = new string[1], pointElm = new string[1], loadCase = new string[1], stepType = new string[1];
                double[] stepNum = new double[1];
                double[] f11 = new double[1], f22 = new double[1], f12 = new double[1], fMax = new double[1], fMin = new double[1], fAngle = new double[1], fVm = new double[1];
                // The moment group has six arrays, with no von Mises entry unlike the force group.
                double[] m11 = new double[1], m22 = new double[1], m12 = new double[1], mMax = new double[1], mMin = new double[1], mAngle = new double[1];
                double[] v13 = new double[1], v23 = new double[1], vMax = new double[1], vAngle = new double[1];
                // The argument order must match the API signature exactly: forces, then moments,
                // then shears. Swapping two double[] arguments would compile but mislabel the
                // results.
                if (sapModel.Results.AreaForceShell(area.m_Name, SAP2000v1.eItemTypeElm.Element, ref numberResults, ref obj, ref elm, ref pointElm, ref loadCase, ref stepType, ref stepNum,
                    ref f11, ref f22, ref f12, ref fMax, ref fMin, ref fAngle, ref fVm,
                    ref m11, ref m22, ref m12, ref mMax, ref mMin, ref mAngle,
                    ref v13, ref v23, ref vMax, ref vAngle) == 0)
                    return new AreaForceResult(name, new List<double>(f11), new List<double>(f22), new List<double>(f12), new List<double>(fMax), new List<double>(fMin), new List<double>(fAngle),
                        new List<double>(fVm), new List<double>(m11), new List<double>(m22), new List<double>(m12), new List<double>(mMax), new List<double>(mMin),
                        new List<double>(mAngle), new List<double>(v13), new List<double>(v23), new List<double>(vMax), new List<double>(vAngle));
                // Nonzero API return; the caller receives null.
                return null;
            }
        }
    }
}
