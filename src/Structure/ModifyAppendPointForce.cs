using System;
using Rhino.Geometry;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Adds a global force to a joint, or to every joint of a group, in the model.
    /// </summary>
    public class ModifyAppendPointForce : ModifyModel
    {
        internal string Pattern, Name;
        internal bool IsGroup;
        internal Vector3d Force;

        public ModifyAppendPointForce(string pattern, string name, bool group, Vector3d force)
        {
            Pattern = pattern; Name = name; IsGroup = group; Force = force;
        }
        internal override void Apply(cSapModel SapModel, double m_LengthFactor, double m_ForceFactor, ref string output)
        {
            try
            {
                // The force comes in kN; the factor takes newtons to the model's force unit.
                double f = 1000 * m_ForceFactor;
                double[] v = { Force.X * f, Force.Y * f, Force.Z * f, 0, 0, 0 };
                if (SapModel.PointObj.SetLoadForce(Name, Pattern, ref v, false, "Global", IsGroup ? eItemType.Group : eItemType.Objects) != 0)
                    output = output + "Failed to add force to " + Name + ggBasic.GG_LINE_TERM;
            }
            catch (Exception e)
            {
                output = output + e.Message + ggBasic.GG_LINE_TERM;
            }
        }
    }
}
