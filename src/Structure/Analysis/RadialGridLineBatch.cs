using SAP2000v1;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the grid lines given by an ordinate.
    /// </summary>
    public class RadialGridLineBatch : ExportContext
    {
        public RadialGridLineBatch(cSapModel model) : base(model, "Grid Lines") { }
    }
}
