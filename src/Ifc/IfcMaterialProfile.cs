/*
 * A material joined with a profile under a name. It is written as name, unset description,
 * material link, profile link and two unset trailing fields; the reader skips the description and
 * ignores the trailing two.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMaterialProfile : BaseClassIfc
	{
		internal string mName = null;
		internal IfcMaterial mMaterial = null;
		internal IfcProfileDef mProfile = null;
		internal IfcMaterialProfile() : base() { }
		/// <summary>
		/// The database comes from the profile, not the material.
		/// </summary>
		public IfcMaterialProfile(string name, IfcMaterial material, IfcProfileDef profile) : base(profile.Database)
		{
			mName = name;
			mMaterial = material;
			mProfile = profile;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + ParserSTEP.LinkToString(mMaterial) + "," + ParserSTEP.LinkToString(mProfile) + ",$,$"; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mMaterial = ParseLink<IfcMaterial>(strDef, ref ipos, len);
			mProfile = ParseLink<IfcProfileDef>(strDef, ref ipos, len);
		}
	}
}
