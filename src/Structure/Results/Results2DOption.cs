namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Options of area results: the top face (mGlobal, the default) or the bottom one, absolute
    /// values, and the axis angle and offset results are taken at.
    /// </summary>
    public class Results2DOption
    {
        public bool mGlobal = true, mSI = false;
        public double mAngle = 0, mOffset = 0;

        public Results2DOption() { }
        public Results2DOption(bool global, bool absolute, double angle, double offset)
        {
            mGlobal = global;
            mSI = absolute;
            mAngle = angle;
            mOffset = offset;
        }
        public override string ToString()
        {
            return "2D Results " + (mGlobal ? "Global" : "Local") + (mSI ? " Absolute" : "");
        }
    }
}
