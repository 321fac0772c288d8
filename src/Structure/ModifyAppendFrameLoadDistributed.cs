using System;
using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adds a distributed load varying from load1 at pos1 to load2 at pos2 to a frame, or to
    /// every frame of a group, in the model. A negative position is a ratio of the length.
    /// </summary>
    public class ModifyAppendFrameLoadDistributed : ModifyModel
    {
        internal string Pattern, Name;
        internal bool IsGroup, Projected;
        internal AxisReference Axis;
        internal DIRECTION Direction;
        internal double Load1, Pos1, Load2, Pos2;

        public ModifyAppendFrameLoadDistributed(string pattern, string name, bool group, AxisReference axis, bool projected, DIRECTION dir, double load1, double pos1, double load2, double pos2)
        {
            Pattern = pattern; Name = name; IsGroup = group; Axis = axis; Projected = projected; Direction = dir;
            Load1 = load1; Pos1 = pos1; Load2 = load2; Pos2 = pos2;
        }
        internal override void Apply(cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                int myType, code;
                string csys;
                StructLoad.FrameDirection(Axis, Projected, Direction, out myType, out code, out csys);
                // The load comes in kN/m (kNm/m); the factors take newtons and metres to the model's units.
                double f = 1000 * (myType == 2 ? m_ForceFactor : m_ForceFactor / m_LengthFactor);
                // A start of 0 is relative when the end is.
                bool rel = Pos1 < 0 || Pos1 == 0 && Pos2 < 0;
                double d1 = rel ? -Pos1 : Pos1 * m_LengthFactor, d2 = rel ? Math.Abs(Pos2) : Pos2 * m_LengthFactor;
                if (SapModel.FrameObj.SetLoadDistributed(Name, Pattern, myType, code, d1, d2, Load1 * f, Load2 * f, csys, rel, false, IsGroup ? eItemType.Group : eItemType.Objects) != 0)
                    output = output + "Failed to add distributed load to " + Name + ggBasic.GG_LINE_TERM;
            }
            catch (Exception e)
            {
                output = output + e.Message + ggBasic.GG_LINE_TERM;
            }
        }
    }
}
