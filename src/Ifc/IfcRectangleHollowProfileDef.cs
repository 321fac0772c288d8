/*
 * A hollow rectangle profile whose dimension names extend the rectangle's. XDim and YDim sit at
 * indexes 0 and 1, wall thickness at 2, inner fillet radius at 3 and outer fillet radius at 4.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRectangleHollowProfileDef : IfcRectangleProfileDef
	{
		private static readonly string[] mDims = { "WallThickness", "InnerFilletRadius", "OuterFilletRadius" };
		public double WallThickness { get { return mValues[2]; } }
		public double OuterFilletRadius { get { return mValues[4]; } }
		internal IfcRectangleHollowProfileDef() : base(mDims) { }
		public IfcRectangleHollowProfileDef(DatabaseIfc db, string name, double xDim, double yDim, double wallThickness) : base(db, name, xDim, yDim, mDims) { mValues[2] = wallThickness; }
	}
}
