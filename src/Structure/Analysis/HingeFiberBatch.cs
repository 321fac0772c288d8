using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Analysis
{
    /// <summary>
    /// Table of the fibers of fiber hinges: one row per fiber with its material, area and
    /// position in the section.
    /// </summary>
    public class HingeFiberBatch : ExportContext
    {
        public HingeFiberBatch(cSapModel model) : base(model, "Hinges Def - Fiber - Fibers") { }

        internal void AddFibers(List<SAPHingeDefinitionFiber> hinges, double scale)
        {
            foreach (SAPHingeDefinitionFiber h in hinges)
                for (int i = 0; i < h.mFibers.Count; i++)
                {
                    SAPFiberHingeData f = h.mFibers[i];
                    TableRecord r = AddRecord();
                    r["Type"] = h.Name;
                    r["FiberNum"] = (i + 1).ToString();
                    r["Material"] = f.Material;
                    r["Area"] = (f.Area * scale * scale).ToString(ggBasic.ni);
                    r["Coord3"] = (f.Coord3 * scale).ToString(ggBasic.ni);
                    r["Coord2"] = (f.Coord2 * scale).ToString(ggBasic.ni);
                }
        }
    }
}
