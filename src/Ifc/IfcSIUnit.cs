/*
 * An SI unit with an optional prefix. SIFactor gives the factor to base SI units, and the prefix
 * and name are written after the IfcNamedUnit attributes.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcSIUnit : IfcNamedUnit
	{
		internal IfcSIPrefix mPrefix = IfcSIPrefix.NONE;
		internal IfcSIUnitName mName = IfcSIUnitName.METRE;
		internal override double SIFactor
		{
			get
			{
				// Prefix scale: KILO is 1000, CENTI 0.01, MILLI 0.001, and NONE 1.
				double f = mPrefix == IfcSIPrefix.KILO ? 1000 : mPrefix == IfcSIPrefix.CENTI ? 0.01 : mPrefix == IfcSIPrefix.MILLI ? 0.001 : 1;
				// Area and volume raise the prefix to the 2nd and 3rd power, so MILLI SQUARE_METRE
				// gives 0.000001. GRAM divides by 1000 because the kilogram is the SI base, so
				// KILO GRAM gives 1 and a plain GRAM gives 0.001.
				return mName == IfcSIUnitName.SQUARE_METRE ? f * f : mName == IfcSIUnitName.CUBIC_METRE ? f * f * f : mName == IfcSIUnitName.GRAM ? f / 1000 : f;
			}
		}
		internal IfcSIUnit() : base() { }
		public IfcSIUnit(DatabaseIfc db, IfcUnitEnum unitType, IfcSIPrefix prefix, IfcSIUnitName name) : base(db, unitType) { mPrefix = prefix; mName = name; }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// NONE is written as "$", not as an enum literal.
			return base.BuildStringSTEP(release) + "," + (mPrefix == IfcSIPrefix.NONE ? "$" : ParserSTEP.EnumToString(mPrefix)) + "," + ParserSTEP.EnumToString(mName);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPrefix = ParseEnum<IfcSIPrefix>(strDef, ref ipos, len);
			mName = ParseEnum<IfcSIUnitName>(strDef, ref ipos, len);
		}
	}
}
