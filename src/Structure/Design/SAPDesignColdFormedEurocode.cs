/*
 * Holds Eurocode 3 cold-formed frame design preferences, each with a default, and a list of
 * overwrites for single frames or groups, and sends both to the analysis program. ApplyToModel
 * runs the base step first and returns false if it fails. Otherwise it packs twelve preference
 * values into an array and passes them, the overwrites, and the program's preference and overwrite
 * setters to Send, returning Send's result. Enums are sent as their position plus one, and
 * booleans as 1 or 0.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Design
{
    // Cold formed frame design to Eurocode 3.
    public class SAPDesignColdFormedEurocode : SAPDesignCode
    {
        /// <summary>
        /// Reordering any of these enums changes the number that is sent, because ApplyToModel
        /// sends a member's position plus one; Country.UK goes out as 2.
        /// </summary>
        public enum Country { CEN, UK, Norway, Portugal, Singapore, Slovenia, Sweden, Bulgaria, Denmark, Finland, Germany, Greece, Ireland, Italy, Netherlands, Poland }
        public enum MultiResponse { Envelopes, StepByStep, LastStep, EnvelopesAll, StepByStepAll }
        public enum CombosEquation { Equation6_10, Equation6_10a_b }
        public enum ReliabilityClass { Class1, Class2, Class3 }
        public enum KFactorMethod { Unlimited, Method1, Method2 }
        public enum BucklingEquation { Equation6_49, Equation6_50 }
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class DesignOverWrite : OverWrite<DesignOverWrite.OverWriteNature>
        {
            public enum OverWriteNature { FramingType, Beta, Omega, ResistanceGammaM0, ResistanceGammaM1, ResistanceGammaM2, UnbracedLengthRatioMajor, UnbracedLengthRatioMinor, UnbracedLengthRatioLTB, KMajor, KMinor, KLTB, C1, Yield, DemandCapacityRatioLimit }
            public DesignOverWrite() { }
            public DesignOverWrite(string name, OverWriteNature nature, double value, bool isGroup) : base(name, nature, value, isGroup) { }
        }
        internal Country mCountry = Country.CEN;
        internal MultiResponse mMultiResponse = MultiResponse.Envelopes;
        internal double DemandCapacityRatio = 1;
        internal CombosEquation mComboEquation = CombosEquation.Equation6_10;
        internal ReliabilityClass mReliabilityClass = ReliabilityClass.Class2;
        internal KFactorMethod mKFactorMethod = KFactorMethod.Unlimited;
        internal bool ConsiderPDelta = false;
        internal double mGammaM0 = 1;
        internal double mGammaM1 = 1;
        internal double mGammaM2 = 1.25;
        internal double mPatternLiveLoadFactor = 0.75;
        internal BucklingEquation mBucklingEquation = BucklingEquation.Equation6_49;
        internal List<DesignOverWrite> mOverWrites;
        public SAPDesignColdFormedEurocode(List<DesignOverWrite> overWrites) : base(Material.ColdFormed, "Eurocode 3-2005")
        {
            // A null argument becomes an empty list, so Send still receives a list.
            mOverWrites = overWrites ?? new List<DesignOverWrite>();
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites.
        internal override bool ApplyToModel(cSapModel model)
        {
            if (!base.ApplyToModel(model))
                return false;
            var code = model.DesignColdFormed.Eurocode_3_2005;
            // The slot order decides which preference each value sets; the default
            // ReliabilityClass.Class2, at index 1, is sent as 2 in the fifth slot.
            object[] values = {
                (int)mCountry + 1, (int)mMultiResponse + 1, DemandCapacityRatio, (int)mComboEquation + 1, (int)mReliabilityClass + 1,
                (int)mKFactorMethod + 1, ConsiderPDelta ? 1 : 0, mGammaM0, mGammaM1, mGammaM2, mPatternLiveLoadFactor, (int)mBucklingEquation + 1
            };
            return Send(code.SetPreference, code.SetOverwrite, values, mOverWrites);
        }
    }
}
