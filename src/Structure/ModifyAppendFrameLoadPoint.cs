using System;
using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adds a point load at pos to a frame, or to every frame of a group, in the model. A
    /// negative position is a ratio of the length.
    /// </summary>
    public class ModifyAppendFrameLoadPoint : ModifyModel
    {
        internal string Pattern, Name;
        internal bool IsGroup, Projected;
        internal AxisReference Axis;
        internal DIRECTION Direction;
        internal double Load, Pos;

        public ModifyAppendFrameLoadPoint(string pattern, string name, bool group, AxisReference axis, bool projected, DIRECTION dir, double load, double pos)
        {
            Pattern = pattern; Name = name; IsGroup = group; Axis = axis; Projected = projected; Direction = dir;
            Load = load; Pos = pos;
        }
        internal override void Apply(cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                int myType, code;
                string csys;
                StructLoad.FrameDirection(Axis, Projected, Direction, out myType, out code, out csys);
                // The load comes in kN (kNm); the factors take newtons and metres to the model's units.
                double f = 1000 * (myType == 2 ? m_ForceFactor * m_LengthFactor : m_ForceFactor);
                bool rel = Pos < 0;
                if (SapModel.FrameObj.SetLoadPoint(Name, Pattern, myType, code, rel ? -Pos : Pos * m_LengthFactor, Load * f, csys, rel, false, IsGroup ? eItemType.Group : eItemType.Objects) != 0)
                    output = output + "Failed to add point load to " + Name + ggBasic.GG_LINE_TERM;
            }
            catch (Exception e)
            {
                output = output + e.Message + ggBasic.GG_LINE_TERM;
            }
        }
    }
}
