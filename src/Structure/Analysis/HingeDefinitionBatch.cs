using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the fiber hinge definitions: hinge length, absolute or relative to the frame.
    /// </summary>
    public class HingeDefinitionBatch : ExportContext
    {
        public HingeDefinitionBatch(cSapModel model) : base(model, "Hinges Def - Fiber - General") { }

        /// <summary>
        /// An absolute hinge length is scaled by scale; a relative one is written as it is.
        /// </summary>
        internal void AddDefinitions(List<SAPHingeDefinitionFiber> hinges, double scale)
        {
            foreach (SAPHingeDefinitionFiber h in hinges)
            {
                TableRecord r = FindOrAddRow("Type", h.Name);
                r["LengthType"] = h.mRelativeLength ? "Relative" : "Absolute";
                r["HingeLength"] = (h.mRelativeLength ? h.mHingeLength : h.mHingeLength * scale).ToString(ggBasic.ni);
                r["NumFibers"] = h.mFibers.Count.ToString();
            }
        }
    }
}
