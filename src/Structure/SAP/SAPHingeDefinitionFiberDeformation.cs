using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Fiber hinge acting in one chosen degree of freedom.
    /// </summary>
    public class SAPHingeDefinitionFiberDeformation : SAPHingeDefinitionFiber
    {
        public enum DOFType { P_M2_M3, P_M2, P_M3 }
        internal DOFType mDOF;

        public SAPHingeDefinitionFiberDeformation(string name, DOFType dof, bool relativeLength, double hingeLength, List<SAPFiberHingeData> fibers) : base(name, relativeLength, hingeLength, fibers)
        {
            mDOF = dof;
        }
    }
}
