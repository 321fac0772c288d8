using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Concrete frame design to ACI 350.
    public class SAPDesignConcreteACI350 : SAPDesignCode
    {
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll, SRSS }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite
        {
            public enum OverWriteNature { FramingType, LiveLoadReductionFactor, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, KMajor, KMinor }
            internal string mName = "";
            internal OverWriteNature mNature;
            internal double mValue;
            internal bool mIsGroup;
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup)
            {
                mName = name;
                mNature = nature;
                mValue = value;
                mIsGroup = isGroup;
            }
            public override string ToString()
            {
                return mName + " " + mNature.ToString() + " " + mValue.ToString();
            }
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
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignConcrete.ACI350_06;
            double[] values = {
                (int)mMultiResponse + 1, mConsiderEnvironmentalDurability ? 1 : 0, mConsiderShearDesign ? 1 : 0, mShearDesignMethod1 ? 1 : 0,
                mCotTheta, mAddTensileForceDueToShear ? 1 : 0
            };
            int ret = 0;
            for (int i = 0; i < values.Length; i++)
                ret |= code.SetPreference(i + 1, values[i]);
            foreach (DesignOverWrite ow in mOverWrites)
                if (ow != null && (int)ow.mNature + 1 > 0)
                    ret |= code.SetOverwrite(ow.mName, (int)ow.mNature + 1, ow.mValue, ow.mIsGroup ? eItemType.Group : eItemType.Objects);
            return ret == 0;
        }
    }
}
