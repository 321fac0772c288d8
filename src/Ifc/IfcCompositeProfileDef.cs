/*
 * A profile combined from other profiles plus an optional label. Both are written after the base
 * profile fields and read back in the same order. The public constructor takes exactly two parts,
 * and JSON output lists them under "Profiles".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcCompositeProfileDef : IfcProfileDef
	{
		internal List<IfcProfileDef> mProfiles = new List<IfcProfileDef>();
		internal string mLabel = null;
		internal IfcCompositeProfileDef() : base() { }
		/// <summary>
		/// The database comes from p1, so a null first profile throws.
		/// </summary>
		public IfcCompositeProfileDef(string name, IfcProfileDef p1, IfcProfileDef p2) : base(p1.Database, name) { mProfiles.AddRange(new[] { p1, p2 }); }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			createArray(obj, "Profiles", mProfiles, host, options);
		}
		/// <summary>
		/// The profile links come first and the label second, the order that ParseStepFaces
		/// expects.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mProfiles) + "," + ParserSTEP.StringToString(mLabel); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// The parsed list replaces any profiles already held.
			mProfiles = ParseLinks<IfcProfileDef>(strDef, ref ipos, len);
			mLabel = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
