/*
 * The base of units with a unit type and optional dimensions. It is written as the dimensions
 * link, or * when unset, and then the unit type; the parser reads them back in the same order.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcNamedUnit : BaseClassIfc, IfcUnit
	{
		internal IfcDimensionalExponents mDimensions = null;
		/// <summary>
		/// Stays USERDEFINED until a constructor or the parser sets it.
		/// </summary>
		internal IfcUnitEnum mUnitType = IfcUnitEnum.USERDEFINED;
		// The size of this unit in SI units.
		internal abstract double SIFactor { get; }
		protected IfcNamedUnit() : base() { }
		protected IfcNamedUnit(DatabaseIfc db, IfcUnitEnum unitType) : base(db) { mUnitType = unitType; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return (mDimensions == null ? "*" : ParserSTEP.LinkToString(mDimensions)) + "," + ParserSTEP.EnumToString(mUnitType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mDimensions = ParseLink<IfcDimensionalExponents>(strDef, ref ipos, len);
			mUnitType = ParseEnum<IfcUnitEnum>(strDef, ref ipos, len);
		}
	}
}
