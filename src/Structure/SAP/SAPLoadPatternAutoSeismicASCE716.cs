/*
 * Adds an earthquake pattern through the base class and then sets its ASCE 7-16 auto seismic data.
 * A failed pattern add returns false without sending the seismic data. The constructor stores
 * every value as given.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto seismic load pattern to ASCE 7-16.
    /// </summary>
    public class SAPLoadPatternAutoSeismicASCE716 : SAPLoadPattern
    {
        public enum CtType { Steel, Concrete, EccentricBracedSteel, Other }
        public enum PeriodFlag { Approximate, User, Direct }
        public enum SiteClass { A, B, C, D, E }
        internal bool XDir;
        internal double Eccentricity, UserT, TopZ, BottomZ, R, Omega, Cd, I, Ss, S1, TL, Fa, Fv;
        internal PeriodFlag Period;
        internal CtType Ct;
        internal SiteClass Site;

        public SAPLoadPatternAutoSeismicASCE716(int id, string name, bool xDir, double eccentricity, PeriodFlag period, CtType ct, double userT, double topZ, double bottomZ, double r, double omega, double cd, double i, double ss, double s1, double tl, SiteClass site, double fa, double fv)
            : base(id, name, LOADTYPE.QUAKE, 0)
        {
            XDir = xDir; Eccentricity = eccentricity; Period = period; Ct = ct; UserT = userT; TopZ = topZ; BottomZ = bottomZ;
            R = r; Omega = omega; Cd = cd; I = i; Ss = ss; S1 = s1; TL = tl; Site = site; Fa = fa; Fv = fv;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Heights count as user given only when both TopZ and BottomZ are numbers. A NaN in
            // either sends the flag off and 0 for both heights.
            bool userZ = !double.IsNaN(TopZ) && !double.IsNaN(BottomZ);
            // Ct is sent as its zero-based position, so Concrete goes as 1. Period and site are
            // shifted by one, so site D goes as 4. Heights are multiplied by scale: TopZ 30 with
            // scale 1000 gives 30000. A return of 0 gives true.
            return model.LoadPatterns.AutoSeismic.SetASCE716(Name, XDir ? 1 : 2, Eccentricity, (int)Period + 1, (int)Ct, UserT, userZ, userZ ? TopZ * scale : 0, userZ ? BottomZ * scale : 0, R, Omega, Cd, I, Ss, S1, TL, (int)Site + 1, Fa, Fv) == 0;
        }
    }
}
