/*
 * Adds an earthquake pattern through the base class and then sends its NZS 1170.5 auto seismic
 * data. If the pattern add fails, false is returned and the seismic data is not sent.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto seismic load pattern to NZS 1170.5.
    /// </summary>
    public class SAPLoadPatternAutoSeismicNZ1170 : SAPLoadPattern
    {
        public enum Version { NZS1170_5_2004_with_Amdt_3__2017_ }
        public enum SiteClass { A, B, C, D, E }
        public enum PeriodFlag { Approximate, User, UserDefined }
        internal SiteClass mSiteClass;
        internal PeriodFlag mPeriodFlag;
        public double mEccentricity = 0.05, mUserT = 0, mZ = 0, mR = 1, mDistance = 20, mSp = 0.7, mDuctilityFactor = 1;
        /// <summary>
        /// These heights are used only when mUserZ is true.
        /// </summary>
        public double mTopZ = double.NaN, mBottomZ = double.NaN;
        public bool mUserZ = false, mXDir = true;

        public SAPLoadPatternAutoSeismicNZ1170(int id, string name, Version version, SiteClass site, PeriodFlag period) : base(id, name, LOADTYPE.QUAKE, 0)
        {
            mSiteClass = site;
            mPeriodFlag = period;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Direction is 1 for X, else 2. Period flag and site class go as position plus one, so
            // site B is sent as 2. User heights are multiplied by scale only when mUserZ is set,
            // otherwise 0. A return of 0 gives true.
            return model.LoadPatterns.AutoSeismic.SetNZS11705(Name, mXDir ? 1 : 2, mEccentricity, (int)mPeriodFlag + 1, mUserT, mUserZ, mUserZ ? mTopZ * scale : 0, mUserZ ? mBottomZ * scale : 0, (int)mSiteClass + 1, mZ, mR, mDistance, mSp, mDuctilityFactor) == 0;
        }
    }
}
