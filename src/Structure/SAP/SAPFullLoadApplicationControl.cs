using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Full load application of a nonlinear case, with the node and degree of freedom monitored.
    /// The DOF picker numbers its rows by position, so FREEDOM has a value of its own and is sent
    /// as UX.
    /// </summary>
    public class SAPFullLoadApplicationControl
    {
        public enum DOF { UX, UY, UZ, RX, RY, RZ, FREEDOM }
        internal StructNode mNode = null;
        internal DOF mDOF = DOF.UX;

        public SAPFullLoadApplicationControl() { }
        public SAPFullLoadApplicationControl(StructNode node, DOF dof)
        {
            mNode = node;
            mDOF = dof;
        }
        internal virtual int Apply(cSapModel model, string caseName, double scale)
        {
            return model.LoadCases.StaticNonlinear.SetLoadApplication(caseName, 1, 2, 0, 1, (int)mDOF % 6 + 1, mNode == null ? "" : mNode.Name, "");
        }
        public override string ToString()
        {
            return "Full Load " + mDOF.ToString() + (mNode == null ? "" : " " + mNode.Name);
        }
    }
}
