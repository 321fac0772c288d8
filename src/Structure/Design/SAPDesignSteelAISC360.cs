/*
 * Configures AISC 360 steel frame design in a SAP2000 model, following the same path as the
 * concrete classes. The edition given to the constructor picks the code name for the shared base
 * and, later, the matching steel interface. The many preference fields, from seismic parameters
 * through resistance factors to deflection and camber limits, hold defaults and are internal, so
 * code in the same assembly can adjust them. ApplyToModel runs the base step first and returns
 * false if it fails. Otherwise it sends one positional array of preferences plus the overwrite
 * list.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Steel frame design to AISC 360.
    public class SAPDesignSteelAISC360 : SAPDesignCode
    {
        /// <summary>
        /// Ordinals 0 to 2 line up with the three entries of Codes.
        /// </summary>
        public enum Version { AISC_360_05, AISC_360_10, AISC_360_16 }
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll }
        public enum FramingType { SMF, IMF, OMF, SCBF, OCBF, OCBFI, EBF }
        public enum SeismicCategory { A, B, C, D, E, F }
        public enum DesignProvision { LRFD, ASD }
        public enum AnalysisMethod { DirectAnalysis, EffectiveLength, LimitedFirstOrder }
        public enum SecondOrderMethod { General2ndOrder, Amplified1stOrder }
        public enum StiffnessReductionMethod { TauBVariable, TauBFixed, NoModification }
        public enum HSSWeldingType { ERW, SAW }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { FramingType, Omega0, ResistancePhiBending, ResistancePhiCompression, ResistancePhiTensionYield, ResistancePhiTensionFracture, ResistancePhiShear, ResistancePhiTorsion, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, UnbracedLengthRatioLTB, KMajor, KMinor, KLTB, Cm, Cb, B1, B2, Yield, DemandCapacityRatioLimit }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        private static readonly string[] Codes = { "AISC 360-05", "AISC 360-10", "AISC 360-16" };
        internal Version mVersion;
        internal MultiResponse mMultiResponse = MultiResponse.Envelopes;
        /// <summary>
        /// Framing type and seismic category are sent as ordinal plus one, so SMF sends 1 and
        /// category D sends 4.
        /// </summary>
        internal FramingType mFramingType = FramingType.SMF;
        internal SeismicCategory mSeismicCategory = SeismicCategory.D;
        internal double mImportanceFactor = 1;
        internal double mDesignSystemRho = 1;
        internal double mDesignSystemSds = 0.5;
        internal double mDesignSystemR = 8;
        internal double mDesignSystemOmega0 = 3;
        internal double mDesignSystemCd = 5.5;
        internal DesignProvision mDesignProvision = DesignProvision.LRFD;
        internal AnalysisMethod mAnalysisMethod = AnalysisMethod.DirectAnalysis;
        internal SecondOrderMethod mSecondOrder = SecondOrderMethod.General2ndOrder;
        internal StiffnessReductionMethod mStiffnessReductionMethod = StiffnessReductionMethod.TauBVariable;
        internal double mNotionalLoadCoefficient = 0.002;
        internal double mPhiBending = 0.9;
        internal double mPhiCompression = 0.9;
        internal double mPhiTensionYield = 0.9;
        internal double mPhiTensionFracture = 0.75;
        internal double mPhiShear = 0.9;
        internal double mPhiShearSortWebbedRolledI = 1;
        internal double mPhiTorsion = 0.9;
        /// <summary>
        /// These flags travel as 1 for true and 0 for false.
        /// </summary>
        internal bool mIgnoreSeismic = false;
        internal bool mIgnoreSpecialSeismic = false;
        internal bool mDoublePlatePlugWelded = true;
        internal HSSWeldingType mHSSWeldingType = HSSWeldingType.ERW;
        internal bool mReduceHSSThick = false;
        internal bool mConsiderDeflection = true;
        internal double mDeflectionDLLimit = 120;
        internal double mDeflectionSDLLLLimit = 360;
        internal double mDeflectionLLLimit = 360;
        internal double mDeflectionLimit = 240;
        internal double mCamberLimit = 240;
        internal double mPatternLiveLoadFactor = 0.75;
        internal double mDemandCapacityFactor = 0.95;
        internal List<DesignOverWrite> mOverWrites;
        /// <summary>
        /// version must be a defined member, or the Codes lookup throws; a null overwrite list
        /// becomes an empty one.
        /// </summary>
        public SAPDesignSteelAISC360(Version version, List<DesignOverWrite> overWrites) : base(Material.Steel, Codes[(int)version])
        {
            mVersion = version;
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            cDesignSteel steel = model.DesignSteel;
            // AISC_360_16, and any value not matched earlier, falls to the 360-16 interface.
            var code = mVersion == Version.AISC_360_05 ? steel.AISC360_05 : mVersion == Version.AISC_360_10 ? steel.AISC360_10 : steel.AISC360_16;
            // There are 34 positional entries, so adding, dropping or moving one shifts every
            // later value onto the wrong preference. The defaults Envelopes, LRFD, DirectAnalysis,
            // General2ndOrder, TauBVariable and ERW each send 1.
            object[] values = {
                (int)mMultiResponse + 1, (int)mFramingType + 1, (int)mSeismicCategory + 1, mImportanceFactor, mDesignSystemRho, mDesignSystemSds,
                mDesignSystemR, mDesignSystemOmega0, mDesignSystemCd, (int)mDesignProvision + 1, (int)mAnalysisMethod + 1, (int)mSecondOrder + 1,
                (int)mStiffnessReductionMethod + 1, mNotionalLoadCoefficient, mPhiBending, mPhiCompression, mPhiTensionYield, mPhiTensionFracture,
                mPhiShear, mPhiShearSortWebbedRolledI, mPhiTorsion, mIgnoreSeismic ? 1 : 0, mIgnoreSpecialSeismic ? 1 : 0,
                mDoublePlatePlugWelded ? 1 : 0, (int)mHSSWeldingType + 1, mReduceHSSThick ? 1 : 0, mConsiderDeflection ? 1 : 0, mDeflectionDLLimit,
                mDeflectionSDLLLLimit, mDeflectionLLLimit, mDeflectionLimit, mCamberLimit, mPatternLiveLoadFactor, mDemandCapacityFactor
            };
            // The edition's setters are passed as delegates, and notGiven is true, as in the ACI
            // class.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites, notGiven: true);
        }
    }
}
