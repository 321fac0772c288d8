namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// A load pattern, by id, with the factor a load case applies it with.
    /// </summary>
    public class PatternAndFactor
    {
        internal int mPatternID;
        internal double mFactor = 1;
        internal SAPLoadPattern mPattern = null;

        public PatternAndFactor() { }
        public PatternAndFactor(int patternId, double factor)
        {
            mPatternID = patternId;
            mFactor = factor;
        }
        internal PatternAndFactor(SAPLoadPattern pattern, double factor) : this(pattern == null ? 0 : pattern.ID, factor)
        {
            mPattern = pattern;
        }
    }
}
