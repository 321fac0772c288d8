/*
 * A profile made from a parent profile, with a label. STEP writes the base fields, the parent
 * link, a derived field as * and the label, and the reader skips that * field. JSON adds the
 * parent profile as a nested object.
 */
using System;
using System.Collections.Concurrent;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// The parent profile mirrored about its y axis.
	[Serializable]
	public class IfcMirroredProfileDef : IfcProfileDef
	{
		internal IfcProfileDef mParentProfile = null;
		internal string mLabel = null;
		internal IfcMirroredProfileDef() : base() { }
		public IfcMirroredProfileDef(IfcProfileDef parent, string name) : base(parent.Database, name) { mParentProfile = parent; }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			// The parent must be set before JSON is built, since its getJson is called directly.
			obj["ParentProfile"] = mParentProfile.getJson(host, options);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mParentProfile) + ",*," + ParserSTEP.StringToString(mLabel); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mParentProfile = ParseLink<IfcProfileDef>(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mLabel = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
