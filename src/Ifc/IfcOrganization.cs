/*
 * An organization known only by name. STEP holds an unset identification before the name and three
 * unset fields after it.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcOrganization : BaseClassIfc
	{
		internal string mName = "";
		internal IfcOrganization() : base() { }
		internal IfcOrganization(DatabaseIfc db, string name) : base(db) { mName = name; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return "$," + ParserSTEP.StringToString(mName) + ",$,$,$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// Skips the identification field, so the name is read from the second field.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
