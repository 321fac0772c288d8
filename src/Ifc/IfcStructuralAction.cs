/*
 * Abstract structural action that adds schema-dependent trailing attributes after those of
 * IfcStructuralActivity.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcStructuralAction : IfcStructuralActivity
	{
		protected IfcStructuralAction() : base() { }
		protected IfcStructuralAction(IfcStructuralLoadGroup group, IfcStructuralItem item, BaseClassIfc load, bool global) : base(group, item, load, global) { }
		/// <summary>
		/// IFC2x3 gets two slots, ".F." and then "$"; later releases get a single "$".
		/// </summary>
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + (release == ReleaseVersion.IFC2x3 ? ",.F.,$" : ",$"); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// One token is always skipped, and a second for IFC2x3, matching the count written.
			ParserSTEP.NextToken(strDef, ref ipos, len);
			if (schema == ReleaseVersion.IFC2x3)
				ParserSTEP.NextToken(strDef, ref ipos, len);
		}
	}
}
