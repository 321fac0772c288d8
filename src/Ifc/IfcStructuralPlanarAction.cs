/*
 * Joins a planar force to a surface member under a load group, with a projected-length flag.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A uniform load over a surface member.
	[Serializable]
	public class IfcStructuralPlanarAction : IfcStructuralAction
	{
		internal bool mProjected = false;
		internal IfcStructuralPlanarAction() : base() { }
		public IfcStructuralPlanarAction(IfcStructuralLoadGroup group, IfcStructuralSurfaceMember member, IfcStructuralLoadPlanarForce load, bool global, bool projected) : base(group, member, load, global) { mProjected = projected; }
		/// <summary>
		/// The distribution is always written as CONST and is not read back, so only the projection
		/// flag round-trips.
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + (mProjected ? ".PROJECTED_LENGTH." : ".TRUE_LENGTH.") + ",.CONST."; }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mProjected = ParserSTEP.StripField(strDef, ref ipos, len) == "PROJECTED_LENGTH";
		}
	}
}
