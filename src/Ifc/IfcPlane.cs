/*
 * A plane surface stored as one placement link. The STEP text is that single link. Parsing reads
 * one link back into the same field, so what is written and what is read stay matched.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcPlane : IfcSurface
	{
		internal IfcAxis2Placement3D mPosition = null;
		internal IfcPlane() : base() { }
		public IfcPlane(IfcAxis2Placement3D position) : base(position.Database) { mPosition = position; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mPosition); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mPosition = ParseLink<IfcAxis2Placement3D>(strDef, ref ipos, len);
		}
	}
}
