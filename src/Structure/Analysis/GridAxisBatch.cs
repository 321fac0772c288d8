using SAP2000v1;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the coordinate systems (grid axes).
    /// </summary>
    public class GridAxisBatch : ExportContext
    {
        public GridAxisBatch(cSapModel model) : base(model, "Coordinate Systems") { }
    }
}
