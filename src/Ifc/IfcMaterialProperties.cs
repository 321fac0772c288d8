/*
 * A named set of single-value properties owned by one material. Both the constructor and the
 * parser add the set to the material's mHasProperties, which is where IfcMaterial looks up values.
 * The description field is written unset and skipped when read.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A property set of a material, such as Pset_MaterialMechanical.
	[Serializable]
	public class IfcMaterialProperties : BaseClassIfc
	{
		internal string mName = "";
		internal List<IfcPropertySingleValue> mProperties = new List<IfcPropertySingleValue>();
		internal IfcMaterial mMaterial = null;
		internal IfcMaterialProperties() : base() { }
		internal IfcMaterialProperties(string name, IfcMaterial material) : base(material.Database)
		{
			mName = name;
			mMaterial = material;
			material.mHasProperties.Add(this);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.StringToString(mName) + ",$," + ParserSTEP.ListLinkToString(mProperties) + "," + ParserSTEP.LinkToString(mMaterial); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mName = ParserSTEP.StripString(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mProperties = ParseLinks<IfcPropertySingleValue>(strDef, ref ipos, len);
			mMaterial = ParseLink<IfcMaterial>(strDef, ref ipos, len);
			// With no material link there is nothing to register with, so the set stays
			// unattached.
			mMaterial?.mHasProperties.Add(this);
		}
	}
}
