/*
 * A trapezium profile whose four dimensions live in the base's mValues array, in the order mDims
 * lists them.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcTrapeziumProfileDef : IfcParameterizedProfileDef
	{
		/// <summary>
		/// The order fixes each slot in mValues, as the constructor fills them: 0 BottomXDim, 1
		/// TopXDim, 2 YDim, 3 TopXOffset.
		/// </summary>
		private static readonly string[] mDims = { "BottomXDim", "TopXDim", "YDim", "TopXOffset" };
		internal IfcTrapeziumProfileDef() : base(mDims) { }
		public IfcTrapeziumProfileDef(DatabaseIfc db, string name, double bottomXDim, double topXDim, double yDim, double topXOffset) : base(db, name, mDims)
		{
			mValues[0] = bottomXDim;
			mValues[1] = topXDim;
			mValues[2] = yDim;
			mValues[3] = topXOffset;
		}
	}
}
