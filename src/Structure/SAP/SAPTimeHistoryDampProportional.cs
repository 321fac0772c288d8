namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Proportional damping of a modal time history: mass and stiffness coefficients directly, or
    /// from the damping at two periods or frequencies.
    /// </summary>
    public class SAPTimeHistoryDampProportional
    {
        public enum PROPORTIONALDAMPTYPE { Coefficients, Period, Frequency }
        internal PROPORTIONALDAMPTYPE Type = PROPORTIONALDAMPTYPE.Coefficients;
        internal double A, B, F1, F2, D1, D2;

        public SAPTimeHistoryDampProportional() { }
        public SAPTimeHistoryDampProportional(PROPORTIONALDAMPTYPE type, double a, double b, double f1, double f2, double d1, double d2)
        {
            Type = type;
            A = a; B = b; F1 = f1; F2 = f2; D1 = d1; D2 = d2;
        }
        public override string ToString()
        {
            return "Proportional Damping " + Type.ToString();
        }
    }
}
