/*
 * A number tagged with its measure type and tied to a unit, written as a typed value such as
 * IFCREAL(1.5) followed by the unit link.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMeasureWithUnit : BaseClassIfc
	{
		internal string mValueType = "IFCREAL";
		internal double mValue = 0;
		internal BaseClassIfc mUnitComponent = null;
		internal IfcMeasureWithUnit() : base() { }
		/// <summary>
		/// Copies the value's type name and number rather than linking the value itself.
		/// </summary>
		public IfcMeasureWithUnit(IfcValue value, IfcNamedUnit unit) : this(value.mType, value.mMeasure, unit) { }
		internal IfcMeasureWithUnit(string valueType, double value, IfcNamedUnit unit) : base(unit.Database)
		{
			mValueType = valueType;
			mValue = value;
			mUnitComponent = unit;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return mValueType + "(" + ParserSTEP.DoubleToString(mValue) + ")," + ParserSTEP.LinkToString(mUnitComponent); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			string token = ParserSTEP.NextToken(strDef, ref ipos, len);
			int i = token.IndexOf('(');
			// The type is the text before the parenthesis; a token with none, or one starting with
			// it, keeps the current type, IFCREAL by default.
			mValueType = i > 0 ? token.Substring(0, i).Trim() : mValueType;
			mValue = ParserSTEP.ParseDouble(token);
			mUnitComponent = ParseLink<BaseClassIfc>(strDef, ref ipos, len);
		}
	}
}
