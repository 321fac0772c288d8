/*
 * Holds the curvature and wobble coefficients and five losses of a tendon force load, exactly as
 * they are passed in.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Friction and loss parameters of a tendon force load.
    /// </summary>
    public class SAPTendonForceAtts
    {
        /// <summary>
        /// There are no defaults; the only constructor sets all seven, and nothing here scales
        /// them.
        /// </summary>
        internal double CurvatureCoeff, WobbleCoeff, LossAnchorage, LossShortening, LossCreep, LossShrinkage, LossSteelRelax;

        public SAPTendonForceAtts(double curvatureCoeff, double wobbleCoeff, double lossAnchorage, double lossShortening, double lossCreep, double lossShrinkage, double lossSteelRelax)
        {
            CurvatureCoeff = curvatureCoeff; WobbleCoeff = wobbleCoeff; LossAnchorage = lossAnchorage;
            LossShortening = lossShortening; LossCreep = lossCreep; LossShrinkage = lossShrinkage; LossSteelRelax = lossSteelRelax;
        }
    }
}
