/*
 * Holds the mass and stiffness proportional coefficients of constant hysteretic damping, both set
 * once by the constructor.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Constant hysteretic damping, mass and stiffness proportional.
    /// </summary>
    public class SAPResponseAnalysisConstantDamping : SAPResponseAnalysisDamping
    {
        internal double MassCoeff, StiffCoeff;

        public SAPResponseAnalysisConstantDamping(double massCoeff, double stiffCoeff)
        {
            MassCoeff = massCoeff;
            StiffCoeff = stiffCoeff;
        }
        public override string ToString()
        {
            return "Constant Damping " + MassCoeff.ToString(ggBasic.niDOT) + "," + StiffCoeff.ToString(ggBasic.niDOT);
        }
    }
}
