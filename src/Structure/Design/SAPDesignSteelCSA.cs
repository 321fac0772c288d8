/*
 * Holds CSA S16 steel design preferences, including seismic factors and flags, and a list of
 * overwrites, for either the 2009 or the 2014 edition. ApplyToModel pushes them to a SAP2000
 * model. The chosen Version names the code for the base class and picks which of the two SAP2000
 * design objects receives the values. Enums are sent as their position plus one and flags as 1 or
 * 0, in a 21-item array whose order matters.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Steel frame design to CSA S16.
    public class SAPDesignSteelCSA : SAPDesignCode
    {
        public enum Version { CSA_S16_09, CSA_S16_14 }
        public enum MultiResponse { Envelope, StepByStep, LastStep, EnvelopeAll, StepByStepAll, Design }
        public enum FramingType { TypeDMRF, TypeMDMRF, TypeLDMRF, TypeDCBF, TypeMDCBF, TypeLDCBF, TypeEBF, OtherMomentFramingMRFS, ConventionalMF, ConventionalBF }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { FramingType, ConsiderDeflection, RUCP, ResistancePhiBending, ResistancePhiCompression, ResistancePhiTension, ResistancePhiShear, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, UnbracedLengthRatioLTB, KMajor, KMinor, Omega1, Omega2, Yield, DemandCapacityRatioLimit }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        /// <summary>
        /// Indexed by (int)version, so its entries must stay in the same order as Version.
        /// </summary>
        private static readonly string[] Codes = { "CSA S16-09", "CSA S16-14" };
        internal Version mVersion;
        /// <summary>
        /// Design is at position 5 of MultiResponse, so this default is sent as 6.
        /// </summary>
        internal MultiResponse mMultiResponse = MultiResponse.Design;
        /// <summary>
        /// OtherMomentFramingMRFS is at position 7, so the default framing type goes out as 8.
        /// </summary>
        internal FramingType mFramingType = FramingType.OtherMomentFramingMRFS;
        internal double mSpectralAccelerationRatio = 0.4;
        internal double mRd = 1;
        internal double mRo = 1;
        internal double mPhiBending = 0.9;
        internal double mPhiCompression = 0.9;
        internal double mPhiTension = 0.9;
        internal double mPhiShear = 0.9;
        internal bool mSlenderSectionModifedFy = true;
        internal bool mIgnoreSeismic = false;
        internal bool mIgnoreSpecialSeismic = false;
        internal bool mDoublePlatePlugWelded = true;
        internal bool mConsiderDeflection = true;
        internal double mDeflectionDLLimit = 120;
        internal double mDeflectionSDLLLLimit = 360;
        internal double mDeflectionLLLimit = 360;
        internal double mDeflectionLimit = 240;
        internal double mCamberLimit = 240;
        internal double mPatternLiveLoadFactor = 0.75;
        internal double mDemandCapacityFactor = 0.95;
        internal List<DesignOverWrite> mOverWrites;
        public SAPDesignSteelCSA(Version version, List<DesignOverWrite> overWrites) : base(Material.Steel, Codes[(int)version])
        {
            mVersion = version;
            // Null becomes an empty list. A given list is kept by reference, so later edits to it
            // are sent too.
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            // Nothing is sent and false is returned when the base step fails.
            if (!base.ApplyToModel(model))
                return false;
            // Any value other than CSA_S16_09 goes to the 2014 design object.
            var code = mVersion == Version.CSA_S16_09 ? model.DesignSteel.CSA_S16_09 : model.DesignSteel.CSA_S16_14;
            object[] values = {
                (int)mMultiResponse + 1, (int)mFramingType + 1, mSpectralAccelerationRatio, mRd, mRo, mPhiBending, mPhiCompression, mPhiTension,
                mPhiShear, mSlenderSectionModifedFy ? 1 : 0, mIgnoreSeismic ? 1 : 0, mIgnoreSpecialSeismic ? 1 : 0, mDoublePlatePlugWelded ? 1 : 0,
                mConsiderDeflection ? 1 : 0, mDeflectionDLLimit, mDeflectionSDLLLLimit, mDeflectionLLLimit, mDeflectionLimit, mCamberLimit,
                mPatternLiveLoadFactor, mDemandCapacityFactor
            };
            // Unlike AS 4100 and NZS 3404, this call passes notGiven: true to Send.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites, notGiven: true);
        }
    }
}
