/*
 * A U-shaped profile with seven named dimensions in the base's mValues. The constructor fills the
 * first four, and FilletRadius and EdgeRadius read and write slots 4 and 5.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcUShapeProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The order of this array sets the slot indices: FilletRadius and EdgeRadius use 4 and 5,
		/// and FlangeSlope at 6 has no property here.
		/// </summary>
		private static readonly string[] mDims = { "Depth", "FlangeWidth", "WebThickness", "FlangeThickness", "FilletRadius", "EdgeRadius", "FlangeSlope" };
		public double FilletRadius { get { return mValues[4]; } set { mValues[4] = value; } }
		public double EdgeRadius { get { return mValues[5]; } set { mValues[5] = value; } }
		internal IfcUShapeProfileDef() : base(mDims) { }
		public IfcUShapeProfileDef(DatabaseIfc db, string name, double depth, double flangeWidth, double webThickness, double flangeThickness) : base(db, name, mDims)
		{
			mValues[0] = depth;
			mValues[1] = flangeWidth;
			mValues[2] = webThickness;
			mValues[3] = flangeThickness;
		}
	}
}
