/*
 * Base of the connections in an analysis model, adding a boundary condition to the inherited item.
 * The writer appends the condition link, and the reader takes it back from the same position.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public abstract class IfcStructuralConnection : IfcStructuralItem
	{
		internal IfcBoundaryNodeCondition mAppliedCondition = null;
		public IfcBoundaryNodeCondition AppliedCondition { get { return mAppliedCondition; } set { mAppliedCondition = value; } }
		protected IfcStructuralConnection() : base() { }
		protected IfcStructuralConnection(IfcStructuralAnalysisModel sam, int id) : base(sam, id) { }
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mAppliedCondition); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mAppliedCondition = ParseLink<IfcBoundaryNodeCondition>(strDef, ref ipos, len);
		}
	}
}
