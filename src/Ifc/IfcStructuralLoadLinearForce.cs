/*
 * A load per unit length with force and moment vectors: force x, y, z in components 0 to 2 and
 * moment in 3 to 5. Unset components read as zero.
 */
using System;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadLinearForce : IfcStructuralLoad
	{
		public Vector3d LinearForce { get { return new Vector3d(Value(0), Value(1), Value(2)); } set { mValues[0] = value.X; mValues[1] = value.Y; mValues[2] = value.Z; } }
		public Vector3d LinearMoment { get { return new Vector3d(Value(3), Value(4), Value(5)); } set { mValues[3] = value.X; mValues[4] = value.Y; mValues[5] = value.Z; } }
		internal IfcStructuralLoadLinearForce() : base(6) { }
		public IfcStructuralLoadLinearForce(DatabaseIfc db) : base(db, 6) { }
	}
}
