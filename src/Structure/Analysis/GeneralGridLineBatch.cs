using SAP2000v1;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the general grid lines, given by their start and end.
    /// </summary>
    public class GeneralGridLineBatch : ExportContext
    {
        public GeneralGridLineBatch(cSapModel model) : base(model, "Grid Lines - General") { }
    }
}
