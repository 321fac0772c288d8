using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Displacement controlled load application: the conjugate or the monitored displacement of
    /// a node is driven to a target.
    /// </summary>
    public class SAPDisplacementLoadApplicationControl : SAPFullLoadApplicationControl
    {
        internal bool mConjugate;
        internal double mDisplacement;

        public SAPDisplacementLoadApplicationControl(bool conjugate, double displacement, StructNode node, DOF dof) : base(node, dof)
        {
            mConjugate = conjugate;
            mDisplacement = displacement;
        }
        internal override int Apply(cSapModel model, string caseName, double scale)
        {
            return model.LoadCases.StaticNonlinear.SetLoadApplication(caseName, 2, mConjugate ? 1 : 2, mDisplacement * scale, 1, (int)mDOF % 6 + 1, mNode == null ? "" : mNode.Name, "");
        }
        public override string ToString()
        {
            return "Displacement " + mDisplacement.ToString(ggBasic.niDOT) + " " + mDOF.ToString();
        }
    }
}
