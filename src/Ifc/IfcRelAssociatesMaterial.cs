/*
 * Attaches a material to object definitions and points each related object's mMaterialAssociation
 * back here. The material is held as BaseClassIfc, so any material kind fits.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcRelAssociatesMaterial : IfcRoot
	{
		internal List<IfcObjectDefinition> mRelatedObjects = new List<IfcObjectDefinition>();
		internal BaseClassIfc mRelatingMaterial = null;
		internal IfcRelAssociatesMaterial() : base() { }
		internal IfcRelAssociatesMaterial(BaseClassIfc material, IfcObjectDefinition related) : base(related.Database)
		{
			mRelatingMaterial = material;
			mRelatedObjects.Add(related);
			// Only the object passed in gets the back link, and it overwrites any association that
			// object had before.
			related.mMaterialAssociation = this;
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.ListLinkToString(mRelatedObjects) + "," + ParserSTEP.LinkToString(mRelatingMaterial); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mRelatedObjects = ParseLinks<IfcObjectDefinition>(strDef, ref ipos, len);
			mRelatingMaterial = ParseLink<BaseClassIfc>(strDef, ref ipos, len);
			// After parsing, every listed object gets this relation as its single material
			// association, so a later relation that names the same object wins.
			mRelatedObjects.ForEach(x => x.mMaterialAssociation = this);
		}
	}
}
