namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Options of frame results: whether results at the intermediate stations are kept, or only
    /// those at the ends, and whether values are made absolute.
    /// </summary>
    public class Results1DOption
    {
        public bool mIntermediate = true, mAbsolute = false;

        public Results1DOption() { }
        public Results1DOption(bool absolute)
        {
            mAbsolute = absolute;
        }
        public override string ToString()
        {
            return "1D Results " + (mIntermediate ? "Intermediate" : "Ends");
        }
    }
}
