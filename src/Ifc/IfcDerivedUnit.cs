/*
 * Holds a list of unit elements and a derived-unit kind, and writes them as STEP attributes. The
 * unit is built from one or two elements, which keep the order they were given in. The writer also
 * emits a trailing unset attribute.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A unit made as the product of named units raised to powers, e.g. N·m⁻² for pressure.
	[Serializable]
	public class IfcDerivedUnit : BaseClassIfc, IfcUnit
	{
		internal List<IfcDerivedUnitElement> mElements = new List<IfcDerivedUnitElement>();
		internal IfcDerivedUnitEnum mUnitType = IfcDerivedUnitEnum.USERDEFINED;
		internal IfcDerivedUnit() : base() { }
		public IfcDerivedUnit(IfcDerivedUnitElement element, IfcDerivedUnitEnum type) : base(element.Database)
		{
			mElements.Add(element);
			mUnitType = type;
		}
		/// <summary>
		/// Chains to the one-element constructor, so element1 always comes before element2 in the
		/// list.
		/// </summary>
		public IfcDerivedUnit(IfcDerivedUnitElement element1, IfcDerivedUnitElement element2, IfcDerivedUnitEnum type) : this(element1, type) { mElements.Add(element2); }
		/// <summary>
		/// The trailing "$" is the third attribute. The parser does not read it.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.ListLinkToString(mElements) + "," + ParserSTEP.EnumToString(mUnitType) + ",$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Parsing replaces the element list rather than adding to it.
			mElements = ParseLinks<IfcDerivedUnitElement>(strDef, ref ipos, len);
			mUnitType = ParseEnum<IfcDerivedUnitEnum>(strDef, ref ipos, len);
		}
	}
}
