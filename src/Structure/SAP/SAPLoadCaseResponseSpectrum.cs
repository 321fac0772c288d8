/*
 * Sends a response spectrum case to SAP2000. After SetCase, ApplyToModel sets the modal case, the
 * eccentricity, the modal and directional combinations and the damping, then sends the applied
 * loads as parallel arrays. The combination enum values are shifted up by one before sending, and
 * translational loads are scaled by the multiplier m passed in.
 */
using SAP2000v1;
using System.Linq;
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A response spectrum load case
    /// </summary>
    public class SAPLoadCaseResponseSpectrum : SAPLoadCase
    {
        internal SAPLoadCaseModal ModalCase;
        internal SAPResponseSpectrumModalCombOptions ModalCombOptions;
        /// <summary>
        /// Eccentricity defaults to 0 and DampConstant to 0.05.
        /// </summary>
        internal double Eccentricity, DampConstant = 0.05;
        internal List<SAPResponseSpectrumAppliedLoad> AppliedLoads = new List<SAPResponseSpectrumAppliedLoad>();

        public SAPLoadCaseResponseSpectrum() : base() { }
        public SAPLoadCaseResponseSpectrum(string name, SAPResponseSpectrumModalCombOptions rsOptions, SAPLoadCaseModal modalCaseRef, List<SAPResponseSpectrumAppliedLoad> appliedloads, double diaEcc, double dampConstant) : base(name)
        {
            AppliedLoads.AddRange(appliedloads);
            ModalCombOptions = rsOptions; ModalCase = modalCaseRef; Eccentricity = diaEcc; DampConstant = dampConstant;
        }
        public override string ToString()
        {
            return "RS (" + Name.Replace("DEFAULT_MODRESP", "") + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            cCaseResponseSpectrum mss = Model.LoadCases.ResponseSpectrum;
            mss.SetCase(Name);
            // Without a modal case, SetModalCase is skipped and mod starts as an empty string.
            string mod = ModalCase != null ? ModalCase.Name : "";
            if (ModalCase != null)
                mss.SetModalCase(Name, mod);
            mss.GetModalCase(Name, ref mod);
            mss.SetEccentricity(Name, Eccentricity);
            // Both enums start at 0 but are sent 1-based: CQC goes as 1 and DoubleSum as 6, while
            // directional SRSS goes as 1 and CQC3 as 3. ModalCombOptions must be non-null here.
            mss.SetModalComb(Name, (int)ModalCombOptions.ModalCombination + 1, ModalCombOptions.ModalFactorOne, ModalCombOptions.ModalFactorTwo, ModalCombOptions.DurationFactor);
            mss.SetDirComb(Name, (int)ModalCombOptions.DirectionalCombinationType + 1, ModalCombOptions.DirectionalScaleFactor);
            mss.SetDampConstant(Name, DampConstant);

            string[] loadtype = new string[AppliedLoads.Count];
            double[] scalefact = new double[AppliedLoads.Count];
            for (int i = 0; i < AppliedLoads.Count; i++)
            {
                SAPResponseAnalysisAppliedLoad.DIRECTION dir = AppliedLoads[i].mDirection;
                loadtype[i] = dir.ToString();
                // Only U1, U2 and U3 are multiplied by m. With mScaleFactor 2 and m 9.81, a U1
                // load sends 19.62, while an R1 load sends 2.
                if (dir == SAPResponseAnalysisAppliedLoad.DIRECTION.U1 || dir == SAPResponseAnalysisAppliedLoad.DIRECTION.U2 || dir == SAPResponseAnalysisAppliedLoad.DIRECTION.U3)
                    scalefact[i] = AppliedLoads[i].mScaleFactor * m;
                else
                    scalefact[i] = AppliedLoads[i].mScaleFactor;
            }
            // A null or empty function name is sent as "NONE".
            string[] func = AppliedLoads.Select(x => (string.IsNullOrEmpty(x.mFunction) ? "NONE" : x.mFunction)).ToArray();
            string[] coords = AppliedLoads.Select(x => x.mCoordsytem).ToArray();
            double[] ang = AppliedLoads.Select(x => x.mAngle).ToArray();
            // Unlike the modal cases, SetLoads runs even with no applied loads, passing a count of
            // 0 and empty arrays.
            mss.SetLoads(Name, AppliedLoads.Count, ref loadtype, ref func, ref scalefact, ref coords, ref ang);
            return true;
        }
    }
}
