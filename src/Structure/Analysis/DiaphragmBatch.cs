using SAP2000v1;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the diaphragm constraints.
    /// </summary>
    public class DiaphragmBatch : ExportContext
    {
        public DiaphragmBatch(cSapModel model) : base(model, "Joint Constraint Definitions - Diaphragm") { }
    }
}
