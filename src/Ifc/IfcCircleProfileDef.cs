/*
 * A circle profile with its radius at index 0 of the value array. Subclasses append their own
 * dimension names after Radius through the protected constructors.
 */
using System;
using System.Linq;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcCircleProfileDef : IfcParameterizedProfileDef
	{
		private static readonly string[] mDims = { "Radius" };
		public double Radius { get { return mValues[0]; } }
		internal IfcCircleProfileDef() : base(mDims) { }
		/// <summary>
		/// Subclass names follow Radius, so the first one takes index 1.
		/// </summary>
		protected IfcCircleProfileDef(params string[] more) : base(mDims.Concat(more).ToArray()) { }
		public IfcCircleProfileDef(DatabaseIfc db, string name, double radius) : this(db, name, radius, new string[0]) { }
		protected IfcCircleProfileDef(DatabaseIfc db, string name, double radius, params string[] more) : base(db, name, mDims.Concat(more).ToArray()) { mValues[0] = radius; }
	}
}
