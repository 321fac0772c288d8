/*
 * Extends a pattern and factor with a step range, a starting case step and an extrapolation mode
 * for a multi-step static case; the text form shows only the pattern, factor and step range.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A load pattern of a multi-step static case, with the range of its load steps.
    /// </summary>
    public class PatternAndFactorMultiStep : PatternAndFactor
    {
        public enum Extrapolate { None, Last, Repeat }
        /// <summary>
        /// Without the full constructor both steps stay -1, printed as steps -1--1.
        /// </summary>
        internal int mFirstStep = -1, mLastStep = -1, mStartCaseStep = 1;
        internal Extrapolate mExtrapolate = Extrapolate.None;

        public PatternAndFactorMultiStep() { }
        public PatternAndFactorMultiStep(int patternId, double factor, int firstStep, int lastStep, int startCaseStep, Extrapolate extrapolate) : base(patternId, factor)
        {
            mFirstStep = firstStep;
            mLastStep = lastStep;
            mStartCaseStep = startCaseStep;
            mExtrapolate = extrapolate;
        }
        public override string ToString()
        {
            return "Pattern " + mPatternID.ToString() + " x " + mFactor.ToString(ggBasic.niDOT) + " steps " + mFirstStep.ToString() + "-" + mLastStep.ToString();
        }
    }
}
