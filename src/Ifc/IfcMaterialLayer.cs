/*
 * One layer of a material, with a thickness and, beyond IFC2x3, a name. The writer puts an unset
 * field after the thickness and three more after the name; the reader skips that one unset field.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcMaterialLayer : BaseClassIfc
	{
		internal IfcMaterial mMaterial = null;
		internal double mLayerThickness = 0;
		internal string mName = null;
		internal IfcMaterialLayer() : base() { }
		public IfcMaterialLayer(IfcMaterial material, double thickness, string name) : base(material.Database)
		{
			mMaterial = material;
			mLayerThickness = thickness;
			mName = name;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return ParserSTEP.LinkToString(mMaterial) + "," + ParserSTEP.DoubleToString(mLayerThickness) + ",$" + (release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.StringToString(mName) + ",$,$,$");
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mMaterial = ParseLink<IfcMaterial>(strDef, ref ipos, len);
			mLayerThickness = ParserSTEP.StripDouble(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// An IFC2x3 record has no name field, so the name stays null when the text is used up.
			mName = ipos < len ? ParserSTEP.StripString(strDef, ref ipos, len) : null;
		}
	}
}
