using SAP2000v1;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the multi-linear link properties.
    /// </summary>
    public class LinkPropertyBatch : ExportContext
    {
        public LinkPropertyBatch(cSapModel model) : base(model, "Link Property Definitions - MultiLinear Elastic") { }
    }
}
