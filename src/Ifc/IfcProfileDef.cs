/*
 * A named area profile. STEP writes the fixed profile type .AREA. and then the name, and JSON sets
 * ProfileType to AREA and adds ProfileName when a name is set. Parsing skips the type token and
 * reads only the name, so a stored type other than AREA is not kept.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcProfileDef : BaseClassIfc
	{
		internal string mProfileName = null;
		/// <summary>
		/// Filled by IfcProfileProperties, which adds itself here both when constructed and when
		/// parsed.
		/// </summary>
		internal List<IfcProfileProperties> mHasProperties = new List<IfcProfileProperties>();
		public List<IfcProfileProperties> HasProperties { get { return mHasProperties; } }
		public string Name { get { return mProfileName; } set { mProfileName = value; } }
		internal IfcProfileDef() : base() { }
		public IfcProfileDef(DatabaseIfc db, string name) : base(db) { mProfileName = name; }
		protected override void setJSON(JObject obj, BaseClassIfc host, SetJsonOptions options)
		{
			base.setJSON(obj, host, options);
			obj["ProfileType"] = "AREA";
			// A null name leaves ProfileName out of the JSON.
			if (mProfileName != null)
				obj["ProfileName"] = mProfileName;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ".AREA.," + ParserSTEP.StringToString(mProfileName); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mProfileName = ParserSTEP.StripString(strDef, ref ipos, len);
		}
	}
}
