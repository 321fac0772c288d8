/*
 * Holds ACI 350-06 concrete frame design preferences with their defaults, plus overwrites for
 * single frames or groups, and sends them to the analysis program. ApplyToModel returns false if
 * the base step fails; otherwise it passes six preference values, the overwrites, and the
 * program's preference and overwrite setters to Send.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Concrete frame design to ACI 350.
    public class SAPDesignConcreteACI350 : SAPDesignCode
    {
        /// <summary>
        /// Order matters here: the response option is sent as its position plus one, so the default
        /// SRSS goes out as 6.
        /// </summary>
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll, SRSS }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { FramingType, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, KMajor, KMinor }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        internal MultiResponse mMultiResponse = MultiResponse.SRSS;
        internal bool mConsiderEnvironmentalDurability = true;
        internal bool mConsiderShearDesign = true;
        internal bool mShearDesignMethod1 = true;
        internal double mCotTheta = 1;
        internal bool mAddTensileForceDueToShear = true;
        internal List<DesignOverWrite> mOverWrites;
        public SAPDesignConcreteACI350(List<DesignOverWrite> overWrites) : base(Material.ConcreteFrame, "ACI 350-06")
        {
            // A null argument becomes an empty list for Send.
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignConcrete.ACI350_06;
            // The four booleans are sent as 1 or 0, and mCotTheta is passed unchanged in the fifth
            // slot.
            object[] values = {
                (int)mMultiResponse + 1, mConsiderEnvironmentalDurability ? 1 : 0, mConsiderShearDesign ? 1 : 0, mShearDesignMethod1 ? 1 : 0,
                mCotTheta, mAddTensileForceDueToShear ? 1 : 0
            };
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites);
        }
    }
}
