/*
 * Holds Eurocode 3 steel design preferences and a list of overwrites, and ApplyToModel pushes them
 * to a SAP2000 model. The preferences cover the national annex country, combination equation,
 * K-factor method, partial factors, deflection limits, multi-response, reliability, seismic and
 * stability options. Enums are sent as their position plus one and flags as 1 or 0. They go in a
 * 24-item array whose order decides which preference each value sets.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Steel frame design to Eurocode 3.
    public class SAPDesignSteelEurocode : SAPDesignCode
    {
        public enum Version { EN1993_1_1_2005, EN1993_1_1_1993 }
        /// <summary>
        /// The sixteen countries are sent as 1 for CEN through 16 for Poland. Inserting a member
        /// renumbers every one after it.
        /// </summary>
        public enum Country { CEN, UK, Norway, Portugal, Singapore, Slovenia, Sweden, Bulgaria, Denmark, Finland, Germany, Greece, Ireland, Italy, Netherlands, Poland }
        public enum CombosEquation { Equation6_10, Equation6_10a_b }
        public enum KFactorMethod { Unlimited, Method1, Method2 }
        public enum FramingType { Sway, NoSway }
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll, CalculatedStability }
        public enum ReliabilityClass { Class1, Class2, Class3 }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            /// <summary>
            /// Unlike the AS 4100 and CSA overwrite kinds, this list begins with Undefined, so
            /// FramingType sits at position 1.
            /// </summary>
            public enum OverWriteNature { Undefined, FramingType, ConsiderDeflection, ResistanceGammaM0, ResistanceGammaM1, ResistanceGammaM2, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, UnbracedLengthRatioLTB, KMajor, KMinor, KLTB, C1, Kyy, Kzz, Yield, DemandCapacityRatioLimit }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        /// <summary>
        /// Indexed by (int)version, so its entries must follow the order of Version.
        /// </summary>
        private static readonly string[] Codes = { "Eurocode 3-2005", "Eurocode 3-1993" };
        internal Country mCountry = Country.CEN;
        internal CombosEquation mComboEquation = CombosEquation.Equation6_10;
        internal KFactorMethod mKFactorMethod = KFactorMethod.Unlimited;
        internal FramingType mFramingType = FramingType.NoSway;
        internal double mGammaM0 = 1;
        internal double mGammaM1 = 1;
        internal double mGammaM2 = 1.25;
        internal bool mConsiderDeflection = true;
        internal double mDeflectionDLLimit = 120;
        internal double mDeflectionSDLLLLimit = 360;
        internal double mDeflectionLLLimit = 360;
        internal double mDeflectionLimit = 240;
        internal double mCamberLimit = 240;
        internal double mPatternLiveLoadFactor = 0.75;
        internal double mDemandCapacityFactor = 0.95;
        internal MultiResponse mMultiResponse = MultiResponse.Envelopes;
        internal ReliabilityClass mReliabilityClass = ReliabilityClass.Class2;
        internal double mBehaviourQ = 1;
        internal double mOmega = 1;
        internal bool mConsiderPDelta = true;
        internal bool mConsiderTorsion = true;
        internal bool mIgnoreSeismic = true;
        internal bool mIgnoreSpecialSeismic = true;
        internal bool mDoublePlatePlugWelded = true;
        internal List<DesignOverWrite> mOverWrites;
        /// <summary>
        /// The version is used only to pick the code name from Codes; it is not stored.
        /// </summary>
        public SAPDesignSteelEurocode(Version version, List<DesignOverWrite> overWrites) : base(Material.Steel, Codes[(int)version])
        {
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            // A failed base step stops here, returning false with nothing sent.
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignSteel.Eurocode_3_2005;
            // The multi-response, reliability class, behaviour factor and omega items come after
            // the deflection and ratio items. With the defaults, NoSway is sent as 2, Envelopes as
            // 1 and Class2 as 2.
            object[] values = {
                (int)mCountry + 1, (int)mComboEquation + 1, (int)mKFactorMethod + 1, (int)mFramingType + 1, mGammaM0, mGammaM1, mGammaM2,
                mConsiderDeflection ? 1 : 0, mDeflectionDLLimit, mDeflectionSDLLLLimit, mDeflectionLLLimit, mDeflectionLimit, mCamberLimit,
                mPatternLiveLoadFactor, mDemandCapacityFactor, (int)mMultiResponse + 1, (int)mReliabilityClass + 1, mBehaviourQ, mOmega,
                mConsiderPDelta ? 1 : 0, mConsiderTorsion ? 1 : 0, mIgnoreSeismic ? 1 : 0, mIgnoreSpecialSeismic ? 1 : 0,
                mDoublePlatePlugWelded ? 1 : 0
            };
            // Passes 0 and true as Send's two optional arguments, where AS 4100 and NZS 3404 pass
            // none.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites, 0, true);
        }
    }
}
