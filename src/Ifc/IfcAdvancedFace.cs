/*
 * Writes and reads a face that adds a surface link and a same-sense flag to the bounds handled by
 * IfcFace. Both directions handle the base attributes first and then these two, so the field order
 * in the STEP record matches. The flag defaults to true when no constructor sets it.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcAdvancedFace : IfcFace
	{
		internal IfcSurface mFaceSurface = null;
		internal bool mSameSense = true;
		internal IfcAdvancedFace() : base() { }
		public IfcAdvancedFace(IfcFaceOuterBound bound, IfcSurface surface, bool sameSense) : base(bound) { mFaceSurface = surface; mSameSense = sameSense; }
		public IfcAdvancedFace(IEnumerable<IfcFaceBound> bounds, IfcSurface surface, bool sameSense) : base(bounds) { mFaceSurface = surface; mSameSense = sameSense; }
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mFaceSurface) + "," + ParserSTEP.BoolToString(mSameSense);
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The base reads the bounds first, which leaves ipos on the surface link.
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mFaceSurface = ParseLink<IfcSurface>(strDef, ref ipos, len);
			mSameSense = ParserSTEP.StripBool(strDef, ref ipos, len);
		}
	}
}
