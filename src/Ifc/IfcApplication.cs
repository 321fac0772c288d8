/*
 * Records the application that produced a model: its developer organization, version, full name
 * and identifier. They are written to STEP and read back in that order.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcApplication : BaseClassIfc
	{
		internal IfcOrganization mApplicationDeveloper = null;
		internal string mVersion = "", mApplicationFullName = "", mApplicationIdentifier = "";
		internal IfcApplication() : base() { }
		/// <summary>
		/// The database is taken from the developer, so a null developer throws here.
		/// </summary>
		internal IfcApplication(IfcOrganization developer, string version, string name) : base(developer.Database)
		{
			mApplicationDeveloper = developer;
			mVersion = version;
			// The one name serves as both the full name and the identifier.
			mApplicationFullName = mApplicationIdentifier = name;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The field order must match ParseStepFaces, which reads these four values back in
			// turn.
			return ParserSTEP.LinkToString(mApplicationDeveloper) + "," + ParserSTEP.StringToString(mVersion) + "," + ParserSTEP.StringToString(mApplicationFullName) + "," + ParserSTEP.StringToString(mApplicationIdentifier);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mApplicationDeveloper = ParseLink<IfcOrganization>(strDef, ref ipos, len);
			mVersion = ParserSTEP.StripString(strDef, ref ipos, len);
			mApplicationFullName = ParserSTEP.StripString(strDef, ref ipos, len);
			mApplicationIdentifier = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
