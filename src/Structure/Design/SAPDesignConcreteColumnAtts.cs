/*
 * Holds the settings of a concrete column section for design. The rebar materials go to the shared
 * base. Confinement type, cover, corner and face bar counts, bar and tie sizes, tie spacing, tie
 * bar counts in each direction and the to-be-designed flag are copied unchanged from the
 * constructor, with no checks on their values.
 */
namespace ZenviNia.Structure.Design
{
    // Concrete column design settings: confinement, cover, bar counts and sizes.
    public class SAPDesignConcreteColumnAtts : SAPDesignConcreteElementAtts
    {
        public enum ConfineType { Ties, Spiral }
        internal ConfineType mConfinementType;
        internal double mCover, mTieSpacing;
        internal int mNumberCornerBars, mNumberR3Bars, mNumberR2Bars, mNumber2DirTieBars, mNumber3DirTieBars;
        internal string mRebarSize, mTieSize;
        internal bool mToBeDesigned;
        public SAPDesignConcreteColumnAtts(string longitudinalRebarMaterial, string confinementRebarMaterial, ConfineType confinement, double cover, int cornerBars, int r3Bars, int r2Bars,
            string rebarSize, string tieSize, double tieSpacing, int number2DirTieBars, int number3DirTieBars, bool toBeDesigned) : base(longitudinalRebarMaterial, confinementRebarMaterial)
        {
            mConfinementType = confinement;
            mCover = cover;
            mNumberCornerBars = cornerBars;
            mNumberR3Bars = r3Bars;
            mNumberR2Bars = r2Bars;
            mRebarSize = rebarSize;
            mTieSize = tieSize;
            mTieSpacing = tieSpacing;
            mNumber2DirTieBars = number2DirTieBars;
            mNumber3DirTieBars = number3DirTieBars;
            mToBeDesigned = toBeDesigned;
        }
        public override string ToString()
        {
            // The confinement type prints as its enum name, Ties or Spiral; cover, bar counts and
            // sizes are left out of the label.
            return "Column " + mLongitudinalRebarMaterial + " " + mConfinementRebarMaterial + " " + mConfinementType;
        }
    }
}
