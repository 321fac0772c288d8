/*
 * Adds an earthquake pattern and then its AS 1170.4 auto seismic data. If the pattern cannot be
 * added, the seismic data is not sent and false is returned. Enum positions are sent shifted by
 * one.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto seismic load pattern to AS 1170.4.
    /// </summary>
    public class SAPLoadPatternAutoSeismicAS1170 : SAPLoadPattern
    {
        public enum SiteClass { A, B, C, D, E }
        public enum PeriodFlag { Approximate, User, UserDefined }
        internal SiteClass mSiteClass;
        internal PeriodFlag mPeriodFlag;
        public double kt = 0.075, mUserT = 0, mEccentricity = 0.05, Z = 0.08, kp = 1, Sp = 0.77, DuctilityFactor = 2;
        /// <summary>
        /// These heights are read only when mUserZ is true.
        /// </summary>
        public double mTopZ = double.NaN, mBottomZ = double.NaN;
        public bool mUserZ = false, mXDir = true;

        public SAPLoadPatternAutoSeismicAS1170(int id, string name, SiteClass site, PeriodFlag period) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            mSiteClass = site;
            mPeriodFlag = period;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Direction is 1 for X and 2 otherwise, and site class C goes as 3. User heights are
            // multiplied by scale only when mUserZ is set; otherwise 0 is sent. The result is true
            // when the call returns 0.
            return model.LoadPatterns.AutoSeismic.SetAS11702007(Name, mXDir ? 1 : 2, mEccentricity, (int)mPeriodFlag + 1, kt, mUserT, mUserZ, mUserZ ? mTopZ * scale : 0, mUserZ ? mBottomZ * scale : 0, kp, (int)mSiteClass + 1, Z, Sp, DuctilityFactor) == 0;
        }
    }
}
