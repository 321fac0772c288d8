/*
 * Named properties attached to a profile definition, with a link kept on both sides. Constructing
 * or parsing adds the object to the profile's HasProperties list. STEP writes the name, an unset
 * description, the property links and the profile link, under the fixed class name
 * IFCPROFILEPROPERTIES.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// Named properties of a profile definition.
	[Serializable]
	public class IfcProfileProperties : BaseClassIfc
	{
		internal string mName = null;
		internal List<IfcProperty> mProperties = new List<IfcProperty>();
		internal IfcProfileDef mProfileDefinition = null;
		/// <summary>
		/// Built afresh on each get through IfcProperty.ByName, so edits to the returned dictionary
		/// don't reach mProperties.
		/// </summary>
		public Dictionary<string, IfcProperty> Properties { get { return IfcProperty.ByName(mProperties); } }
		internal IfcProfileProperties() : base() { }
		protected IfcProfileProperties(string name, IfcProfileDef profile) : base(profile.Database)
		{
			mName = name;
			mProfileDefinition = profile;
			profile.mHasProperties.Add(this);
		}
		/// <summary>
		/// Fixed, so subclasses are written under this class name unless they override it.
		/// </summary>
		internal override string StepClassName(ReleaseVersion release) { return "IFCPROFILEPROPERTIES"; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + ParserSTEP.ListLinkToString(mProperties) + "," + ParserSTEP.LinkToString(mProfileDefinition); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			// Skips the unset description between the name and the property list.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mProperties = ParseLinks<IfcProperty>(strDef, ref ipos, len);
			mProfileDefinition = ParseLink<IfcProfileDef>(strDef, ref ipos, len);
			// The null check covers an unset profile link, which leaves no back link.
			mProfileDefinition?.mHasProperties.Add(this);
		}
	}
}
