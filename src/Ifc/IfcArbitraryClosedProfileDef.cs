/*
 * Defines a profile by one closed outer curve. It adds the curve link after the base profile
 * fields, both when writing and when parsing.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcArbitraryClosedProfileDef : IfcProfileDef
	{
		internal IfcCurve mOuterCurve = null;
		internal IfcArbitraryClosedProfileDef() : base() { }
		/// <summary>
		/// The database comes from the curve, so a null curve throws.
		/// </summary>
		public IfcArbitraryClosedProfileDef(string name, IfcCurve outerCurve) : base(outerCurve.Database, name) { mOuterCurve = outerCurve; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mOuterCurve); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			// The base fields come first, which leaves ipos on the curve link.
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mOuterCurve = ParseLink<IfcCurve>(strDef, ref ipos, len);
		}
	}
}
