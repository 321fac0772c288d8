/*
 * A person known by identification alone. STEP writes it as the first field followed by seven
 * unset fields; the parser reads just that first field and leaves the rest.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcPerson : BaseClassIfc
	{
		internal string mIdentification = null;
		internal IfcPerson() : base() { }
		internal IfcPerson(DatabaseIfc db, string identification) : base(db) { mIdentification = identification; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mIdentification) + ",$,$,$,$,$,$,$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary) { mIdentification = ParserSTEP.StripString(strDef, ref ipos, len); }
	}
}
