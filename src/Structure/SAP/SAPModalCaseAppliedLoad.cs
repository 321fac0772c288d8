/*
 * An applied load for modal cases. BuildDescription turns its type into the load name that the
 * modal cases send: the axis notation for an acceleration, the pattern name for a load, and "ALL"
 * for a link.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPModalCaseAppliedLoad : SAPResponseAnalysisAppliedLoad
    {
        /// <summary>
        /// Defaults are static correction on, mDynamicParRatio 99 and mMaximumCycles 0.
        /// </summary>
        public bool mStaticCorrection = true;
        public double mDynamicParRatio  = 99;
        public int mMaximumCycles;
        public SAPModalCaseAppliedLoad() { }
        public SAPModalCaseAppliedLoad(SAPAPPLIEDLOADTYPE type, DIRECTION direction, string loadpattern, int maxCycles, bool staticCorrection, double dynamicParRatio)
        {
            mLoadType = type; mDirection = direction; mLoadPattern = loadpattern; mMaximumCycles = maxCycles; mDynamicParRatio = dynamicParRatio; mStaticCorrection = staticCorrection;
        }
        internal string BuildDescription()
        {
            string resp = "";
            switch (mLoadType)
            {
                case SAPAPPLIEDLOADTYPE.Accel:
                    resp = SAPResponseAnalysisAppliedLoad.SwitchAxisNotation(mDirection);
                    break;
                case SAPAPPLIEDLOADTYPE.Load:
                    resp = mLoadPattern;
                    break;
                case SAPAPPLIEDLOADTYPE.Link:
                    resp = "ALL";
                    break;
            }
            return resp;
        }
    }
}
