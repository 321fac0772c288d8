using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Uniform pressure on an area element, along a direction in global or local axes, optionally
    /// projected.
    /// </summary>
    public class SAPLoadAreaUniform : StructLoad
    {
        internal double mLoad;
        internal AxisReference mAxisRef;
        internal bool mProjected;
        internal DIRECTION mDir;

        public SAPLoadAreaUniform(int area, int loadCase, double load, AxisReference axis, bool projected, CARTAXIS dir) : base(loadCase, area)
        {
            mLoad = load;
            mAxisRef = axis;
            mProjected = projected;
            mDir = (DIRECTION)(int)dir;
        }
        internal double getLoad(double factor) { return mLoad * factor; }
        /// <summary>
        /// The pressure is scaled by the unit factor over the length scale squared.
        /// </summary>
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPArea area = Area;
            if (area == null)
                return false;
            FrameDirection(mAxisRef, mProjected, mDir, out int myType, out int code, out string csys);
            return model.AreaObj.SetLoadUniform(area.Name, LoadCaseName, mLoad * unitFactor / scale / scale, code, true, csys, StructObj.ObjectItemType) == 0;
        }
        /// <summary>
        /// A planar action with the pressure (Pa) along its direction on the area's surface
        /// member; moment directions have no planar form.
        /// </summary>
        internal override IfcStructuralActivity CreateIfcLoad(IfcStructuralAnalysisModel sam, IfcStructuralLoadGroup group)
        {
            SAPArea area = Area;
            IfcStructuralSurfaceMember member = area == null ? null : area.mIfcMember as IfcStructuralSurfaceMember;
            if (member == null || member.Database != sam.Database || (mDir >= DIRECTION.XX && mDir <= DIRECTION.ZZ))
                return null;
            double[] c = IfcComponents(mDir, mLoad);
            return new IfcStructuralPlanarAction(group, member, new IfcStructuralLoadPlanarForce(sam.Database) { PlanarForce = new Vector3d(c[0], c[1], c[2]) }, IfcGlobal(mAxisRef, mDir), mProjected || mAxisRef == AxisReference.PROJECTED);
        }
    }
}
