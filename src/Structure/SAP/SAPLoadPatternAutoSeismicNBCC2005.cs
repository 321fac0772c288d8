/*
 * Adds an earthquake pattern through the base class, then sets its NBCC 2005 auto seismic data. If
 * adding the pattern fails, false is returned and no seismic data is sent. The constructor copies
 * every argument into a field.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto seismic load pattern to NBCC 2005.
    /// </summary>
    public class SAPLoadPatternAutoSeismicNBCC2005 : SAPLoadPattern
    {
        public enum NBCC2005CtType { SteelMomentFrame, ConcreteMomentFrame, OtherMomentFrame, BracedFrame, ShearWall }
        public enum PeriodFlag { Approximate, User, UserDefined }
        public enum SiteClass { A, B, C, D, E }
        internal bool XDir;
        /// <summary>
        /// TopZ or BottomZ set to NaN means the heights are not user given.
        /// </summary>
        internal double Eccentricity, UserT, TopZ, BottomZ, PGA, S02, S05, S1, S2, Fa, Fv, I, Mv, Rd, Ro;
        internal NBCC2005CtType CtType;
        internal PeriodFlag Period;
        internal SiteClass Site;

        public SAPLoadPatternAutoSeismicNBCC2005(int id, string name, bool xDir, double eccentricity, NBCC2005CtType ct, PeriodFlag period, double userT, double topZ, double bottomZ, double pga, double s02, double s05, double s1, double s2, SiteClass site, double fa, double fv, double i, double mv, double rd, double ro)
            : base(id, name, LOADTYPE.QUAKE, 0)
        {
            XDir = xDir; Eccentricity = eccentricity; CtType = ct; Period = period; UserT = userT; TopZ = topZ; BottomZ = bottomZ;
            PGA = pga; S02 = s02; S05 = s05; S1 = s1; S2 = s2; Site = site; Fa = fa; Fv = fv; I = i; Mv = mv; Rd = rd; Ro = ro;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Both heights must be numbers for userZ to be true. If either is NaN, the flag is off
            // and both heights go as 0.
            bool userZ = !double.IsNaN(TopZ) && !double.IsNaN(BottomZ);
            // CtType goes as its zero-based position, so BracedFrame is sent as 3. Period and site
            // are shifted by one, so UserDefined goes as 3 and site E as 5. Heights are multiplied
            // by scale. The call succeeds when it returns 0.
            return model.LoadPatterns.AutoSeismic.SetNBCC2005(Name, XDir ? 1 : 2, Eccentricity, (int)Period + 1, (int)CtType, UserT, userZ, userZ ? TopZ * scale : 0, userZ ? BottomZ * scale : 0, PGA, S02, S05, S1, S2, (int)Site + 1, Fa, Fv, I, Mv, Rd, Ro) == 0;
        }
    }
}
