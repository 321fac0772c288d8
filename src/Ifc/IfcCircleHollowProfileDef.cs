/*
 * A hollow circle profile that adds a wall thickness after the radius of IfcCircleProfileDef.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcCircleHollowProfileDef : IfcCircleProfileDef
	{
		private static readonly string[] mDims = { "WallThickness" };
		/// <summary>
		/// Index 1, because the base class puts Radius at index 0.
		/// </summary>
		public double WallThickness { get { return mValues[1]; } }
		internal IfcCircleHollowProfileDef() : base(mDims) { }
		public IfcCircleHollowProfileDef(DatabaseIfc db, string name, double radius, double wallThickness) : base(db, name, radius, mDims) { mValues[1] = wallThickness; }
	}
}
