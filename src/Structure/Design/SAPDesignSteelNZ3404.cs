/*
 * Holds NZS 3404 steel design preferences and a list of overwrites, and ApplyToModel pushes them
 * to a SAP2000 model using the same 17-item layout as the AS 4100 class. The capacity factors,
 * pattern live load factor and ratio limit default to SAPDesignSteelAS4100's public statics, read
 * when each instance is built. The deflection and camber defaults are written here. Enums are sent
 * as their position plus one and flags as 1 or 0.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Steel frame design to NZS 3404; the capacity factor defaults are those of AS 4100.
    public class SAPDesignSteelNZ3404 : SAPDesignCode
    {
        public enum MultiResponse { Envelope, StepByStep, LastStep, EnvelopeAll, StepByStepAll }
        public enum FramingType { ARM, MRF, CBF, EBF }
        public enum AnalysisMethod { Elastic, Plastic }
        public enum SteelType { HotRolled, Welded_320to450MPa, Welded_Under320MPa, ColdFormed }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { FramingType, ConsiderDeflection, RUCP, ResistancePhiBending, ResistancePhiCompression, ResistancePhiTension, ResistancePhiShear, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, UnbracedLengthRatioLTB, KeMajor, KeMinor, Alpha_m, Kt, Kl, Kr, Yield, DemandCapacityRatioLimit }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        internal MultiResponse mMultiResponse = MultiResponse.Envelope;
        internal FramingType mFramingType = FramingType.ARM;
        internal AnalysisMethod mAnalysisMethod = AnalysisMethod.Elastic;
        internal SteelType mSteelType = SteelType.Welded_320to450MPa;
        /// <summary>
        /// Copied once per instance, so a later change to SAPDesignSteelAS4100.mPhiB affects only
        /// NZS objects built afterwards.
        /// </summary>
        internal double mPhiBending = SAPDesignSteelAS4100.mPhiB;
        internal double mPhiCompression = SAPDesignSteelAS4100.mPhiC;
        internal double mPhiTension = SAPDesignSteelAS4100.mPhiT;
        internal double mPhiTensionFracture = SAPDesignSteelAS4100.mPhiTF;
        internal double mPhiShear = SAPDesignSteelAS4100.mPhiS;
        internal bool mConsiderDeflection = true;
        internal double mDeflectionDLLimit = 120;
        internal double mDeflectionSDLLLLimit = 120;
        internal double mDeflectionLLLimit = 500;
        internal double mDeflectionLimit = 250;
        internal double mCamberLimit = 250;
        internal double mPatternLiveLoadFactor = SAPDesignSteelAS4100.mDefaultPatternLLF;
        internal double mDemandCapacityFactor = SAPDesignSteelAS4100.mDCRatioLimit;
        internal List<DesignOverWrite> mOverWrites;
        public SAPDesignSteelNZ3404(List<DesignOverWrite> overWrites) : base(Material.Steel, "NZS 3404-1997")
        {
            // Null becomes an empty list. A given list is kept by reference, not copied.
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            // When the base step fails, false is returned and nothing is sent.
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignSteel.NZS_3404_1997;
            // The order fixes which preference each value sets. With the defaults the first four
            // go as 1, 1, 1, 2, and moving an entry shifts every item after it.
            object[] values = {
                (int)mMultiResponse + 1, (int)mFramingType + 1, (int)mAnalysisMethod + 1, (int)mSteelType + 1, mPhiBending, mPhiCompression,
                mPhiTension, mPhiTensionFracture, mPhiShear, mConsiderDeflection ? 1 : 0, mDeflectionDLLimit, mDeflectionSDLLLLimit,
                mDeflectionLLLimit, mDeflectionLimit, mCamberLimit, mPatternLiveLoadFactor, mDemandCapacityFactor
            };
            // No optional arguments are given to Send here, as for AS 4100.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites);
        }
    }
}
