/*
 * A concentrated load with force in components 0 to 2 and moment in 3 to 5. The vector setters
 * fill three components at once, and every getter, vector or single, reads an unset component as
 * zero.
 */
using System;
using Rhino.Geometry;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralLoadSingleForce : IfcStructuralLoad
	{
		public Vector3d Force { get { return new Vector3d(Value(0), Value(1), Value(2)); } set { mValues[0] = value.X; mValues[1] = value.Y; mValues[2] = value.Z; } }
		public Vector3d Moment { get { return new Vector3d(Value(3), Value(4), Value(5)); } set { mValues[3] = value.X; mValues[4] = value.Y; mValues[5] = value.Z; } }
		public double ForceX { get { return Value(0); } }
		public double ForceY { get { return Value(1); } }
		public double ForceZ { get { return Value(2); } }
		public double MomentX { get { return Value(3); } }
		public double MomentY { get { return Value(4); } }
		public double MomentZ { get { return Value(5); } }
		internal IfcStructuralLoadSingleForce() : base(6) { }
		public IfcStructuralLoadSingleForce(DatabaseIfc db) : base(db, 6) { }
	}
}
