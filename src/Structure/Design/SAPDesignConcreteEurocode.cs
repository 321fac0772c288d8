/*
 * Configures Eurocode 2 concrete frame design in a SAP2000 model, following the same path as the
 * ACI class. The constructor uses the version only to pick the code name for the shared base. It
 * starts every preference at an internal default: country annex, combination equation,
 * second-order method, partial factors, alpha coefficients and reliability class. ApplyToModel
 * runs the base step first and returns false if it fails. Otherwise it sends the single 2004
 * interface one positional array of preferences, together with the overwrite list.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Concrete frame design to Eurocode 2.
    public class SAPDesignConcreteEurocode : SAPDesignCode
    {
        /// <summary>
        /// Only one edition exists; its ordinal 0 indexes the single entry of Codes.
        /// </summary>
        public enum Version { Code2004 }
        public enum Country { EN1992, UK, Norway, Portugal, Singapore, Slovenia, Sweden, Bulgaria, Denmark, Finland, Germany, Greece, Ireland, Italy, Netherlands, Poland }
        public enum CombosEquation { EN1990_6_10, EN1990_6_10a_b }
        public enum SecondOrderMethod { NominalStiffness, NominalCurvature, ModelAdaptiveSecondOrderSlenderness, None }
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, WorstResponse }
        public enum ReliabilityClass { RC1, RC2, RC3 }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { AreaBot, AreaTop, FramingType, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, EffectiveLengthFactorMajor, EffectiveLengthFactorMinor }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        private static readonly string[] Codes = { "Eurocode 2-2004" };
        internal Country mCountry = Country.EN1992;
        internal CombosEquation mComboEquation = CombosEquation.EN1990_6_10a_b;
        internal SecondOrderMethod mSecondOrderMethod = SecondOrderMethod.NominalCurvature;
        internal int mInteractionCurves = 24, mInteractionPoints = 11;
        internal bool mMinimumEccentricity = true;
        internal double mTheta0 = 0.005;
        internal double mGammaS = 1.15;
        internal double mGammaC = 1.5;
        internal double mAlphaCC = 1;
        internal double mAlphaCT = 1;
        internal double mAlphaLCC = 0.85;
        internal double mAlphaLCT = 0.85;
        internal double mPatternLiveLoadFactor = 0.75;
        internal double mUtilizationFactor = 0.95;
        internal MultiResponse mMultiResponse = MultiResponse.WorstResponse;
        internal ReliabilityClass mReliabilityClass = ReliabilityClass.RC2;
        internal List<DesignOverWrite> mOverWrites;
        /// <summary>
        /// The version picks the code name and is not stored; a null overwrite list becomes an
        /// empty one.
        /// </summary>
        public SAPDesignConcreteEurocode(Version version, List<DesignOverWrite> overWrites) : base(Material.ConcreteFrame, Codes[(int)version])
        {
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            // Always the 2004 interface, whatever version was given.
            var code = model.DesignConcrete.Eurocode_2_2004;
            // There are 17 positional entries, with enums sent as ordinal plus one. WorstResponse
            // (ordinal 4) sends 5, RC2 sends 2 and the default country EN1992 sends 1. Moving an
            // entry shifts every later preference.
            object[] values = {
                (int)mCountry + 1, (int)mComboEquation + 1, (int)mSecondOrderMethod + 1, mInteractionCurves, mInteractionPoints, mMinimumEccentricity ? 1 : 0, mTheta0, mGammaS, mGammaC,
                mAlphaCC, mAlphaCT, mAlphaLCC, mAlphaLCT, mPatternLiveLoadFactor, mUtilizationFactor, (int)mMultiResponse + 1,
                (int)mReliabilityClass + 1
            };
            // Unlike the ACI and AISC classes, no notGiven argument is passed, so its default
            // value applies.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites);
        }
    }
}
