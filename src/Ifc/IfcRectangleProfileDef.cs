/*
 * A rectangle profile keeping its dimensions in mValues, with XDim and YDim first. Subclasses pass
 * extra names through the params constructors, which append them, so the extra values follow from
 * index 2 onward.
 */
using System;
using System.Linq;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRectangleProfileDef : IfcParameterizedProfileDef
	{
		private static readonly string[] mDims = { "XDim", "YDim" };
		public double XDim { get { return mValues[0]; } }
		public double YDim { get { return mValues[1]; } }
		internal IfcRectangleProfileDef() : base(mDims) { }
		protected IfcRectangleProfileDef(params string[] more) : base(mDims.Concat(more).ToArray()) { }
		/// <summary>
		/// The empty array selects the protected constructor that takes extra names, not this one
		/// again.
		/// </summary>
		public IfcRectangleProfileDef(DatabaseIfc db, string name, double xDim, double yDim) : this(db, name, xDim, yDim, new string[0]) { }
		protected IfcRectangleProfileDef(DatabaseIfc db, string name, double xDim, double yDim, params string[] more) : base(db, name, mDims.Concat(more).ToArray())
		{
			mValues[0] = xDim;
			mValues[1] = yDim;
		}
	}
}
