/*
 * A load per unit area holding one force vector in three components; unset components read as
 * zero.
 */
using System;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadPlanarForce : IfcStructuralLoad
	{
		public Vector3d PlanarForce { get { return new Vector3d(Value(0), Value(1), Value(2)); } set { mValues[0] = value.X; mValues[1] = value.Y; mValues[2] = value.Z; } }
		internal IfcStructuralLoadPlanarForce() : base(3) { }
		public IfcStructuralLoadPlanarForce(DatabaseIfc db) : base(db, 3) { }
	}
}
