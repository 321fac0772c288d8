/*
 * Records the owning user and application with a change action and a creation time stamped at
 * construction. STEP holds those plus four unset fields, which the reader skips one and then three
 * at a time.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Who made the objects, with which application, and when (seconds since 1970).
	[Serializable]
	public class IfcOwnerHistory : BaseClassIfc
	{
		internal IfcPersonAndOrganization mOwningUser = null;
		internal IfcApplication mOwningApplication = null;
		internal string mChangeAction = "ADDED";
		internal long mCreationDate = 0;
		internal IfcOwnerHistory() : base() { }
		internal IfcOwnerHistory(IfcPersonAndOrganization user, IfcApplication application) : base(user.Database)
		{
			mOwningUser = user;
			mOwningApplication = application;
			// Whole seconds since the start of 1970 in UTC; one minute past midnight of that day
			// gives 60, and the cast cuts off fractions.
			mCreationDate = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mOwningUser) + "," + ParserSTEP.LinkToString(mOwningApplication) + ",$,." + mChangeAction + ".,$,$,$," + mCreationDate;
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mOwningUser = ParseLink<IfcPersonAndOrganization>(strDef, ref ipos, len);
			mOwningApplication = ParseLink<IfcApplication>(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// The action is written between dots, as in .ADDED., and read back without them.
			mChangeAction = ParserSTEP.StripField(strDef, ref ipos, len);
			for (int i = 0; i < 3; i++)
				ParserSTEP.NextToken(strDef, ref ipos, len);
			mCreationDate = (long)ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
