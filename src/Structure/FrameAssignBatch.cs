using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Table of the hinges assigned to frames: one row per assignment with the hinge and where it
    /// sits along the frame.
    /// </summary>
    public class FrameAssignBatch : ExportContext
    {
        public FrameAssignBatch(cSapModel model) : base(model, "Frame Hinge Assignments") { }

        /// <summary>
        /// An absolute distance is scaled by scale; a relative one is written as it is.
        /// </summary>
        internal void AddFrameHinges(SAPFrame frame, List<SAPHingeAssign> hinges, double scale)
        {
            foreach (SAPHingeAssign h in hinges)
            {
                if (h == null || h.mHinge == null)
                    continue;
                bool abs = h.mDistType == SAPHingeAssign.DISTTYPE.ABSOLUTEDISTANCE;
                TableRecord r = AddRecord();
                r["Frame"] = frame.Name;
                r["HingeProp"] = h.mHinge.Name;
                r[abs ? "AbsDist" : "RelDist"] = (abs ? h.mDistance * scale : h.mDistance).ToString(ggBasic.ni);
            }
        }
    }
}
