/*
 * A C-shaped profile whose dimensions sit in the base value array, at positions given by the order
 * of the name list.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcCShapeProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The order fixes the indices: depth 0, width 1, wall thickness 2, girth 3, fillet radius
		/// 4.
		/// </summary>
		private static readonly string[] mDims = { "Depth", "Width", "WallThickness", "Girth", "InternalFilletRadius" };
		public double InternalFilletRadius { get { return mValues[4]; } set { mValues[4] = value; } }
		internal IfcCShapeProfileDef() : base(mDims) { }
		public IfcCShapeProfileDef(DatabaseIfc db, string name, double depth, double width, double wallThickness, double girth) : base(db, name, mDims)
		{
			mValues[0] = depth;
			mValues[1] = width;
			mValues[2] = wallThickness;
			// The fillet radius is not set here; it can only be set through the property.
			mValues[3] = girth;
		}
	}
}
