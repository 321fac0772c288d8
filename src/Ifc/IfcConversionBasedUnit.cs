/*
 * Unit defined as a named conversion from another unit. Its SI factor comes from the conversion's
 * value and the factor of that unit's component. Parsing and writing follow the named-unit
 * attributes with the name and the conversion link.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcConversionBasedUnit : IfcNamedUnit
	{
		public enum CommonUnitName { DEGREE, FOOT, INCH }
		internal string mName = "";
		internal IfcMeasureWithUnit mConversionFactor = null;
		public string Name { get { return mName; } }
		/// <summary>
		/// With no conversion factor, the result is 1. Otherwise it is the factor's value times the
		/// component's SI factor, where a component that is not a named unit counts as 1. For
		/// example, a value of 0.3048 with a component factor of 1 gives 0.3048.
		/// </summary>
		internal override double SIFactor { get { return mConversionFactor == null ? 1 : mConversionFactor.mValue * ((mConversionFactor.mUnitComponent as IfcNamedUnit)?.SIFactor ?? 1); } }
		internal IfcConversionBasedUnit() : base() { }
		public IfcConversionBasedUnit(IfcUnitEnum unitType, string name, IfcMeasureWithUnit conversionFactor) : base(conversionFactor.Database, unitType)
		{
			mName = name;
			mConversionFactor = conversionFactor;
			// Only length units get a length exponent of 1. Every other unit type gets all-zero
			// dimensions.
			mDimensions = new IfcDimensionalExponents(mDatabase, unitType == IfcUnitEnum.LENGTHUNIT ? 1 : 0);
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + ParserSTEP.StringToString(mName) + "," + ParserSTEP.LinkToString(mConversionFactor);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			mConversionFactor = ParseLink<IfcMeasureWithUnit>(strDef, ref ipos, len);
		}
	}
}
