/*
 * A property with one nominal value. STEP writes the name, an unset description, the value (or $
 * when null) and an unset unit. Parsing reads the name, skips the description and parses the next
 * token as the value, leaving the unit unread.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A named value of a measure type such as IFCMODULUSOFELASTICITYMEASURE.
	[Serializable]
	public class IfcPropertySingleValue : IfcProperty
	{
		internal IfcValue mNominalValue = null;
		public IfcValue NominalValue { get { return mNominalValue; } }
		internal IfcPropertySingleValue() : base() { }
		/// <summary>
		/// Wraps the measure type name and the number into one IfcValue.
		/// </summary>
		internal IfcPropertySingleValue(DatabaseIfc db, string name, string valueType, double value) : this(db, name, new IfcValue(valueType, value)) { }
		public IfcPropertySingleValue(DatabaseIfc db, string name, IfcValue value) : base(db, name) { mNominalValue = value; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + (mNominalValue == null ? "$" : mNominalValue.ToString()) + ",$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mNominalValue = IfcValue.Parse(ParserSTEP.NextToken(strDef, ref ipos, len));
		}
	}
}
