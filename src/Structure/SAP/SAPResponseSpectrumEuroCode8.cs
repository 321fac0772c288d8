/*
 * Holds a Eurocode 8 response spectrum and writes it to the analysis program with one of two API
 * calls, chosen by edition. The 1994 call sends only the ground acceleration, soil, damping
 * correction and damping ratio. The 2004 call sends the country, direction, spectrum type and all
 * of the spectrum parameters.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Eurocode 8 response spectrum: edition, country annex, spectrum and soil type, direction
    /// and the spectrum parameters.
    /// </summary>
    public class SAPResponseSpectrumEuroCode8 : SAPResponseSpectrum
    {
        /// <summary>
        /// EC8_2004 and CODE2004 share the value 1, so either one selects the 2004 call.
        /// </summary>
        public enum CODE { EC8_1994 = 0, EC8_2004 = 1, CODE2004 = 1 }
        public enum COUNTRY { OTHER = 0 }
        // Numbered as the component lists them (from 0); the analysis program counts from 1.
        public enum SPECTRUMTYPE { ELASTIC, DESIGN }
        /// <summary>
        /// Numbered from 0 here; ApplyToModel adds 1, so TYPEC is sent as 3.
        /// </summary>
        public enum SOIL { TYPEA, TYPEB, TYPEC, TYPED, TYPEE }
        internal CODE mCode;
        internal COUNTRY mCountry = COUNTRY.OTHER;
        internal SPECTRUMTYPE mSpectrumType = SPECTRUMTYPE.ELASTIC;
        internal SOIL mSoil = SOIL.TYPEA;
        internal bool mVertical;
        /// <summary>
        /// mAg has no initializer, so it stays 0 unless the full constructor sets it.
        /// </summary>
        internal double mAg, mS = 1.2, mAvgOverAg = 1, mTB = 0.15, mTC = 0.5, mTD = 2, mBeta = 0.2, mBehaviourFactor = 2, mDampingCorrection = 1;

        public SAPResponseSpectrumEuroCode8(int id, string name, CODE code, double dampRatio) : base(id, name, dampRatio)
        {
            mCode = code;
        }
        public SAPResponseSpectrumEuroCode8(int id, string name, CODE code, COUNTRY country, SPECTRUMTYPE type, SOIL soil, bool vertical, double ag, double s, double avgOverAg, double tB, double tC, double tD, double beta, double behaviourFactor, double dampRatio, double dampingCorrection)
            : base(id, name, dampRatio)
        {
            mCode = code; mCountry = country; mSpectrumType = type; mSoil = soil; mVertical = vertical;
            mAg = ag; mS = s; mAvgOverAg = avgOverAg; mTB = tB; mTC = tC; mTD = tD; mBeta = beta; mBehaviourFactor = behaviourFactor; mDampingCorrection = dampingCorrection;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            // Only EC8_1994 uses the older call; any other code value takes the 2004 call below.
            if (mCode == CODE.EC8_1994)
                return model.Func.FuncRS.SetEurocode8(Name, mAg, (int)mSoil + 1, mDampingCorrection, mDampRatio) == 0;
            // Vertical is sent as 2 and horizontal as 1. Spectrum type and soil are shifted by
            // one, so DESIGN on TYPEB gives 2 and 2, while the country is sent as its enum value.
            return model.Func.FuncRS.SetEurocode82004_1(Name, (int)mCountry, mVertical ? 2 : 1, mAg, (int)mSpectrumType + 1, (int)mSoil + 1, mS, mAvgOverAg, mTB, mTC, mTD, mBeta, mBehaviourFactor, mDampRatio) == 0;
        }
    }
}
