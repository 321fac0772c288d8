using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A named value of a measure type such as IFCMODULUSOFELASTICITYMEASURE.
	[Serializable]
	public class IfcPropertySingleValue : BaseClassIfc
	{
		internal string mName = "", mValueType = "IFCREAL";
		internal double mValue = 0;
		public string Name { get { return mName; } }
		internal IfcPropertySingleValue() : base() { }
		internal IfcPropertySingleValue(DatabaseIfc db, string name, string valueType, double value) : base(db)
		{
			mName = name;
			mValueType = valueType;
			mValue = value;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + mValueType + "(" + ParserSTEP.DoubleToString(mValue) + "),$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			string token = ParserSTEP.NextToken(strDef, ref ipos, len);
			int i = token.IndexOf('(');
			if (i > 0 && !token.Contains("'"))
			{
				mValueType = token.Substring(0, i);
				mValue = ParserSTEP.ParseDouble(token);
			}
		}
	}
}
