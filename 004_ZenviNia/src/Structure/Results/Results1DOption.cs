namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Options of frame results: whether results at the intermediate stations are kept, or only
    /// those at the ends.
    /// </summary>
    public class Results1DOption
    {
        public bool mIntermediate = true;

        public Results1DOption() { }
        public Results1DOption(bool intermediate)
        {
            mIntermediate = intermediate;
        }
        public override string ToString()
        {
            return "1D Results " + (mIntermediate ? "Intermediate" : "Ends");
        }
    }
}
