/*
 * Holds the AS 4100 steel design preferences, with their defaults, and a list of overwrites for
 * single frames or groups. ApplyToModel pushes both to a SAP2000 model. The public static capacity
 * factors, pattern live load factor and ratio limit are defaults: each instance field copies them
 * when the object is built, and the NZS 3404 class reads the same statics. Enum fields are sent as
 * their position plus one and flags as 1 or 0. They go in a fixed 17-item array whose order
 * decides which preference each value sets.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Steel frame design to AS 4100.
    public class SAPDesignSteelAS4100 : SAPDesignCode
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
        /// <summary>
        /// These are read only when an instance of this class or of SAPDesignSteelNZ3404 is built.
        /// Changing one alters the defaults of objects made afterwards, not of objects that already
        /// exist.
        /// </summary>
        public static double mPhiB = 0.9;
        public static double mPhiC = 0.9;
        public static double mPhiT = 0.9;
        public static double mPhiTF = 0.9;
        public static double mPhiS = 0.9;
        public static double mDefaultPatternLLF = 0.75;
        public static double mDCRatioLimit = 1;
        internal MultiResponse mMultiResponse = MultiResponse.Envelope;
        internal FramingType mFramingType = FramingType.ARM;
        internal AnalysisMethod mAnalysisMethod = AnalysisMethod.Elastic;
        internal SteelType mSteelType = SteelType.Welded_320to450MPa;
        internal double mPhiBending = mPhiB;
        internal double mPhiCompression = mPhiC;
        internal double mPhiTension = mPhiT;
        internal double mPhiTensionFracture = mPhiTF;
        internal double mPhiShear = mPhiS;
        internal bool mConsiderDeflection = true;
        internal double mDeflectionDLLimit = 120;
        internal double mDeflectionSDLLLLimit = 120;
        internal double mDeflectionLLLimit = 500;
        internal double mDeflectionLimit = 250;
        internal double mCamberLimit = 250;
        internal double mPatternLiveLoadFactor = mDefaultPatternLLF;
        internal double mDemandCapacityFactor = mDCRatioLimit;
        internal List<DesignOverWrite> mOverWrites;
        public SAPDesignSteelAS4100(List<DesignOverWrite> overWrites) : base(Material.Steel, "AS 4100-1998")
        {
            // A null list becomes an empty one, so Send always gets a list. A given list is kept
            // by reference, not copied, so later edits to it are sent too.
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            // When the base step reports failure, no preference or overwrite is sent and false is
            // returned.
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignSteel.AS_4100_1998;
            // With the defaults the first four items go out as 1, 1, 1, 2, because Envelope, ARM
            // and Elastic sit at position 0 and Welded_320to450MPa at 1. Inserting or reordering
            // an entry shifts every later item.
            object[] values = {
                (int)mMultiResponse + 1, (int)mFramingType + 1, (int)mAnalysisMethod + 1, (int)mSteelType + 1, mPhiBending, mPhiCompression,
                mPhiTension, mPhiTensionFracture, mPhiShear, mConsiderDeflection ? 1 : 0, mDeflectionDLLimit, mDeflectionSDLLLLimit,
                mDeflectionLLLimit, mDeflectionLimit, mCamberLimit, mPatternLiveLoadFactor, mDemandCapacityFactor
            };
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites);
        }
    }
}
