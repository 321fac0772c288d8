/*
 * Pairs a person with an organization, as IfcOwnerHistory links them. It writes the two links and
 * an unset third field; the parser reads the two links only.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcPersonAndOrganization : BaseClassIfc
	{
		internal IfcPerson mThePerson = null;
		internal IfcOrganization mTheOrganization = null;
		internal IfcPersonAndOrganization() : base() { }
		/// <summary>
		/// The database is taken from the person.
		/// </summary>
		internal IfcPersonAndOrganization(IfcPerson person, IfcOrganization organization) : base(person.Database) { mThePerson = person; mTheOrganization = organization; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mThePerson) + "," + ParserSTEP.LinkToString(mTheOrganization) + ",$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mThePerson = ParseLink<IfcPerson>(strDef, ref ipos, len);
			mTheOrganization = ParseLink<IfcOrganization>(strDef, ref ipos, len);
		}
	}
}
