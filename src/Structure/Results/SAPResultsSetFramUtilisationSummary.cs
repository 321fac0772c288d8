/*
 * Abstract holder for frame utilisation results, adding public fields and lists to the section
 * utilisation summary base for callers or subclasses to fill.
 */
using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    public abstract class SAPResultsSetFramUtilisationSummary : SAPResultsSetSectionUtilisationSummary
    {
        public enum RatioType
        {
            PMM,
            Major_shear,
            Minor_shear,
            Major_beam_column_capacity_ratio,
            Minor_beam_column_capacity_ratio,
            Other
        }
        /// <summary>
        /// Both extremes start at zero until they are set.
        /// </summary>
        public double mMax = 0, mMin = 0;
        public List<string> mRatioType = new List<string>();
        /// <summary>
        /// Each list starts empty, so callers can append without a null check.
        /// </summary>
        public List<double> mLocation = new List<double>(), mRatio = new List<double>();
        public List<string> mCases = new List<string>();
        public List<string> mErrorSummaries = new List<string>();
        public List<string> mWarningSummaries = new List<string>();
        /// <summary>
        /// Only subclasses can construct this, and it just runs the base constructor.
        /// </summary>
        protected SAPResultsSetFramUtilisationSummary() : base()
        {
        }
    }
}
