namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User wind load on one diaphragm: forces, moment and the point they act at.
    /// </summary>
    public class SAPAutoWindUserLoad
    {
        internal string Diaphragm = "";
        internal double Fx, Fy, Mz, X, Y;

        public SAPAutoWindUserLoad() { }
        public SAPAutoWindUserLoad(string diaphragm, double fx, double fy, double mz, double x, double y)
        {
            Diaphragm = diaphragm;
            Fx = fx; Fy = fy; Mz = mz; X = x; Y = y;
        }
        public override string ToString()
        {
            return "Wind " + Diaphragm + " " + Fx.ToString(ggBasic.niDOT) + "," + Fy.ToString(ggBasic.niDOT) + "," + Mz.ToString(ggBasic.niDOT);
        }
    }
}
