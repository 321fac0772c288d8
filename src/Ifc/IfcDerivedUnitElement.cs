/*
 * Pairs a named unit with an integer exponent. It writes the two as STEP attributes and reads them
 * back in the same order.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A named unit raised to a power, one factor of a derived unit.
	[Serializable]
	public class IfcDerivedUnitElement : BaseClassIfc
	{
		internal IfcNamedUnit mUnit = null;
		internal int mExponent = 1;
		internal IfcDerivedUnitElement() : base() { }
		public IfcDerivedUnitElement(IfcNamedUnit unit, int exponent) : base(unit.Database)
		{
			mUnit = unit;
			mExponent = exponent;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mUnit) + "," + mExponent; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mUnit = ParseLink<IfcNamedUnit>(strDef, ref ipos, len);
			// The exponent is read as a double and then cast, so a fractional value is truncated
			// toward zero. For example, 2.0 becomes 2.
			mExponent = (int)ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
