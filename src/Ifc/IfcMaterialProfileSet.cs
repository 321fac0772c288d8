/*
 * A named list of material profiles started from one profile. STEP holds the name, an unset
 * description the reader skips, the profile links and an unset trailing field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMaterialProfileSet : BaseClassIfc
	{
		internal string mName = null;
		internal List<IfcMaterialProfile> mMaterialProfiles = new List<IfcMaterialProfile>();
		/// <summary>
		/// The getter hands out the live list, so adding to it changes what is written.
		/// </summary>
		public List<IfcMaterialProfile> MaterialProfiles { get { return mMaterialProfiles; } }
		internal IfcMaterialProfileSet() : base() { }
		public IfcMaterialProfileSet(string name, IfcMaterialProfile profile) : base(profile.Database)
		{
			mName = name;
			mMaterialProfiles.Add(profile);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + ParserSTEP.ListLinkToString(mMaterialProfiles) + ",$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// Parsing replaces the list wholesale.
			mMaterialProfiles = ParseLinks<IfcMaterialProfile>(strDef, ref ipos, len);
		}
	}
}
