using System;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcBuildingElement : IfcElement
	{
		protected IfcBuildingElement() : base() { }
		// The profile of the type's material profile set swept along line, its y axis towards
		// direction; placed at the line's start, relative to placement or else to the host.
		protected IfcBuildingElement(IfcSpatialElement host, IfcElementType type, Line line, Vector3d direction, IfcCardinalPointReference cardinal, IfcLocalPlacement placement)
			: base(host, new IfcLocalPlacement(placement ?? host.ObjectPlacement, new IfcAxis2Placement3D(host.Database, axisPlane(line, direction))), null)
		{
			IfcMaterialProfileSet set = type.MaterialSelect as IfcMaterialProfileSet;
			IfcProfileDef profile = set == null || set.mMaterialProfiles.Count == 0 ? null : set.mMaterialProfiles[0].mProfile;
			if (profile != null)
				mRepresentation = new IfcProductDefinitionShape(new IfcShapeRepresentation("SweptSolid", new IfcExtrudedAreaSolid(profile, new IfcAxis2Placement3D(mDatabase, Plane.WorldXY), new IfcDirection(mDatabase, Vector3d.ZAxis), line.Length)));
			new IfcRelDefinesByType(type, this);
			if (set != null)
				MaterialSelect = new IfcMaterialProfileSetUsage(set, cardinal);
		}
		// Z along the line and Y towards direction; a direction along the line takes global Z, or X for a vertical line.
		private static Plane axisPlane(Line line, Vector3d direction)
		{
			Vector3d z = line.To - line.From;
			z.Unitize();
			Vector3d y = direction - z * (direction * z);
			if (!y.Unitize())
			{
				y = Math.Abs(z.Z) > 0.999 ? Vector3d.XAxis : Vector3d.ZAxis;
				y = y - z * (y * z);
				y.Unitize();
			}
			return new Plane(line.From, Vector3d.CrossProduct(y, z), y);
		}
		// Relates the analysis member that stands for this element.
		public void AddMember(IfcStructuralMember member) { new IfcRelAssignsToProduct(member, this); }
	}
}
