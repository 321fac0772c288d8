/*
 * Ties a layer set to an element with a direction sense and an offset. The axis is always written
 * as AXIS3, so the reader skips that field and keeps only the sense and the offset.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A layer set laid along the element's z axis, starting offset from its reference plane.
	[Serializable]
	public class IfcMaterialLayerSetUsage : BaseClassIfc
	{
		internal IfcMaterialLayerSet mForLayerSet = null;
		internal bool mPositive = true;
		internal double mOffset = 0;
		internal IfcMaterialLayerSetUsage() : base() { }
		internal IfcMaterialLayerSetUsage(IfcMaterialLayerSet layerSet, bool positive, double offset) : base(layerSet.Database)
		{
			mForLayerSet = layerSet;
			mPositive = positive;
			mOffset = offset;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// The trailing unset field is written only beyond IFC2x3.
			return ParserSTEP.LinkToString(mForLayerSet) + ",.AXIS3.," + (mPositive ? ".POSITIVE." : ".NEGATIVE.") + "," + ParserSTEP.DoubleToString(mOffset) + (release == ReleaseVersion.IFC2x3 ? "" : ",$");
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mForLayerSet = ParseLink<IfcMaterialLayerSet>(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// Any sense other than POSITIVE, an unset field included, reads as negative.
			mPositive = ParserSTEP.StripField(strDef, ref ipos, len) == "POSITIVE";
			mOffset = ParserSTEP.StripDouble(strDef, ref ipos, len);
		}
	}
}
