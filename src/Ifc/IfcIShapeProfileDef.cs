/*
 * An I-shaped profile whose seven dimensions are slots in the parent's value array, in mDims
 * order; the constructor fills the first four, and the rest stay NaN until set.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcIShapeProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The index of each name is the index of its value in mValues, so the getters must keep
		/// this order.
		/// </summary>
		private static readonly string[] mDims = { "OverallWidth", "OverallDepth", "WebThickness", "FlangeThickness", "FilletRadius", "FlangeEdgeRadius", "FlangeSlope" };
		public double OverallWidth { get { return mValues[0]; } }
		public double OverallDepth { get { return mValues[1]; } }
		public double WebThickness { get { return mValues[2]; } }
		public double FlangeThickness { get { return mValues[3]; } }
		public double FilletRadius { get { return mValues[4]; } set { mValues[4] = value; } }
		internal IfcIShapeProfileDef() : base(mDims) { }
		public IfcIShapeProfileDef(DatabaseIfc db, string name, double width, double depth, double webThickness, double flangeThickness) : base(db, name, mDims)
		{
			mValues[0] = width;
			mValues[1] = depth;
			mValues[2] = webThickness;
			mValues[3] = flangeThickness;
		}
	}
}
