/*
 * Writes the degree of freedom of each deformation-controlled fiber hinge into the table named in
 * the base constructor, keyed by hinge name in the Type column.
 */
using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the degrees of freedom of deformation-controlled fiber hinges.
    /// </summary>
    public class FiberHingeBatch : ExportContext
    {
        public FiberHingeBatch(cSapModel model) : base(model, "Hinges Def - Fiber - Deformation Controlled") { }

        internal void AddDeformations(List<SAPHingeDefinitionFiberDeformation> hinges)
        {
            foreach (SAPHingeDefinitionFiberDeformation h in hinges)
            {
                // Looks up the row whose Type is the hinge name, adding one if needed, and then
                // sets its DOF column to the text of mDOF.
                TableRecord r = FindOrAddRow("Type", h.Name);
                r["DOF"] = h.mDOF.ToString();
            }
        }
    }
}
