/*
 * Holds the settings a concrete beam section needs for design. The two rebar material names go to
 * the shared base, while the top and bottom covers and the four corner steel areas are plain
 * fields, copied unchanged from the constructor.
 */
namespace ZenviNia.Structure.Design
{
    // Concrete beam design settings: covers and the rebar areas at the four corners.
    public class SAPDesignConcreteBeamAtts : SAPDesignConcreteElementAtts
    {
        internal double mCoverTop, mCoverBottom;
        internal double mSteelTopLeft, mSteelTopRight, mSteelBottomLeft, mSteelBottomRight;
        public SAPDesignConcreteBeamAtts(string longitudinalRebarMaterial, string confinementRebarMaterial, double coverTop, double coverBottom, double topLeft, double topRight, double bottomLeft, double bottomRight)
            : base(longitudinalRebarMaterial, confinementRebarMaterial)
        {
            mCoverTop = coverTop;
            mCoverBottom = coverBottom;
            mSteelTopLeft = topLeft;
            mSteelTopRight = topRight;
            mSteelBottomLeft = bottomLeft;
            mSteelBottomRight = bottomRight;
        }
        /// <summary>
        /// The label shows only the type and the two rebar materials, so beams that differ in cover
        /// or corner steel print alike.
        /// </summary>
        public override string ToString()
        {
            return "Beam " + mLongitudinalRebarMaterial + " " + mConfinementRebarMaterial;
        }
    }
}
