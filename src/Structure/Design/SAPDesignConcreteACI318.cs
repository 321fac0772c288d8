/*
 * Configures ACI 318 concrete frame design in a SAP2000 model. The constructor fixes the edition,
 * which picks the code name handed to the shared base and, later, the matching design interface.
 * The other preferences start at defaults in internal fields, so code in the same assembly can
 * change them before ApplyToModel runs. ApplyToModel lets the base class act first and returns
 * false if that fails. Otherwise it flattens the fields into one positional array and hands it,
 * with the overwrite list, to Send.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Concrete frame design to ACI 318.
    public class SAPDesignConcreteACI318 : SAPDesignCode
    {
        public enum Version { year2008, year2011, year2014, year2019 }
        public enum SeismicCategory { CategoryA, CategoryB, CategoryC, CategoryD, CategoryE, CategoryF }
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll, SRSS }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { AVTrans, FramingType, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, KMajor, KMinor, CmMajor, CmMinor, DnsMajor, DnsMinor, DsMajor, DsMinor }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        private static readonly string[] Codes = { "ACI 318-08", "ACI 318-11", "ACI 318-14", "ACI 318-19" };
        internal Version mVersion;
        internal int mInteractionCurves = 24, mInteractionPoints = 11;
        internal bool mMinimumEccentricity = true;
        internal bool mDesignForBCCapacityRatio = false;
        internal SeismicCategory mSeismicCategory = SeismicCategory.CategoryF;
        internal double mDesignSystemOmega0 = 2;
        internal double mDesignSystemRho = 1;
        internal double mDesignSytemSds = 0.5;
        internal bool mConsiderICC_ESR2017 = false;
        internal double mPhiTensionControlled = 0.9;
        internal double mPhiCompressionControlledTied = 0.65;
        internal double mPhiCompressionControlledSpiral = 0.75;
        internal double mPhiShearTorsion = 0.75;
        internal double mPhiShearSeismic = 0.6;
        internal double mPhiJointShear = 0.85;
        internal double mPatternLiveLoadFactor = 0.75;
        internal double mUtilizationFactor = 0.95;
        internal MultiResponse mMultiResponse = MultiResponse.SRSS;
        internal List<DesignOverWrite> mOverWrites;
        /// <summary>
        /// version must be a defined member, because its ordinal indexes Codes: year2008 gives "ACI
        /// 318-08", and a cast value out of range throws. A null overwrite list becomes an empty
        /// one, so later code never sees null.
        /// </summary>
        public SAPDesignConcreteACI318(Version version, List<DesignOverWrite> overWrites) : base(Material.ConcreteFrame, Codes[(int)version])
        {
            mVersion = version;
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            cDesignConcrete concrete = model.DesignConcrete;
            // Chained test on the edition; year2014, and any value not matched earlier, takes the
            // ACI 318-14 interface.
            var code = mVersion == Version.year2008 ? concrete.ACI318_08 : mVersion == Version.year2011 ? concrete.ACI318_11 : mVersion == Version.year2019 ? concrete.ACI318_19 : concrete.ACI318_14;
            // Enums go as their ordinal plus one and booleans as 1 or 0: the default CategoryF
            // (ordinal 5) sends 6, and SRSS (ordinal 5) also sends 6. The 18 entries are
            // positional, so inserting or moving one shifts every later preference.
            object[] values = {
                mInteractionCurves, mInteractionPoints, mMinimumEccentricity ? 1 : 0, mDesignForBCCapacityRatio ? 1 : 0, (int)mSeismicCategory + 1, mDesignSystemOmega0, mDesignSystemRho,
                mDesignSytemSds, mConsiderICC_ESR2017 ? 1 : 0, mPhiTensionControlled, mPhiCompressionControlledTied, mPhiCompressionControlledSpiral,
                mPhiShearTorsion, mPhiShearSeismic, mPhiJointShear, mPatternLiveLoadFactor, mUtilizationFactor, (int)mMultiResponse + 1
            };
            // The edition's preference and overwrite setters are passed as method delegates, so
            // the shared Send calls them directly; notGiven is set to true here.
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites, notGiven: true);
        }
    }
}
