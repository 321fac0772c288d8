/*
 * Holds eleven group-specification flags, all on by default except automatic seismic and automatic
 * wind output. StructList.AddToModel passes them to GroupDef.SetGroup_1 in the order the fields
 * are declared.
 */
namespace ZenviNia.Structure.StructLists
{
    // What a group is specified for in the analysis program, in the order the program takes the
    // flags.
    public class SAPListOptions
    {
        internal bool mSelection = true, mSectionCut = true, mSteelDesign = true, mConcreteDesign = true, mAluminumDesign = true, mColdFormedDesign = true;
        internal bool mStaticNLActiveStage = true, mBridgeResponseOutput = true, mAutoSeismicOutput = false, mAutoWindOutput = false, mMassAndWeight = true;

        public SAPListOptions() { }
        /// <summary>
        /// Each argument sets the field in the same position, so a swapped pair of bools still
        /// compiles. StructList uses a default instance when its mOptions is null.
        /// </summary>
        public SAPListOptions(bool selection, bool sectionCut, bool steelDesign, bool concreteDesign, bool aluminumDesign, bool coldFormedDesign, bool staticNLActiveStage, bool bridgeResponseOutput, bool autoSeismicOutput, bool autoWindOutput, bool massAndWeight)
        {
            mSelection = selection;
            mSectionCut = sectionCut;
            mSteelDesign = steelDesign;
            mConcreteDesign = concreteDesign;
            mAluminumDesign = aluminumDesign;
            mColdFormedDesign = coldFormedDesign;
            mStaticNLActiveStage = staticNLActiveStage;
            mBridgeResponseOutput = bridgeResponseOutput;
            mAutoSeismicOutput = autoSeismicOutput;
            mAutoWindOutput = autoWindOutput;
            mMassAndWeight = massAndWeight;
        }
    }
}
