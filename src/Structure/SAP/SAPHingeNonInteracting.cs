namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User defined non-interacting hinge acting in one degree of freedom, force or deformation
    /// controlled.
    /// </summary>
    public class SAPHingeNonInteracting : SAPHinge
    {
        public enum DOFTYPE { P, V2, V3, T, M2, M3 }
        internal SAPNonInteractingHingeControl mHingeControl;
        internal DOFTYPE mDOF = DOFTYPE.M3;

        public SAPHingeNonInteracting(string name, SAPNonInteractingHingeControl control, DOFTYPE dof) : base(name)
        {
            mHingeControl = control;
            mDOF = dof;
        }
    }
}
