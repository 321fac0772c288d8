/*
 * Adds an eccentricity constraint to a member connection. The base relation is built and written
 * first; the constraint link is written after the base's three unset slots and read back after
 * skipping them.
 */
using System;
using System.Collections.Concurrent;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	// A member's connection whose end lies offset from the connection point.
	[Serializable]
	public class IfcRelConnectsWithEccentricity : IfcRelConnectsStructuralMember
	{
		/// <summary>
		/// Built from the point connection's vertex and the three offsets given to the constructor.
		/// </summary>
		internal IfcConnectionPointEccentricity mConnectionConstraint = null;
		internal IfcRelConnectsWithEccentricity() : base() { }
		internal IfcRelConnectsWithEccentricity(IfcStructuralMember member, IfcStructuralPointConnection connection, IfcBoundaryNodeCondition condition, Tuple<double, double, double> eccentricity)
			: base(member, connection, condition)
		{
			mConnectionConstraint = new IfcConnectionPointEccentricity(connection.Vertex, eccentricity);
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.LinkToString(mConnectionConstraint); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			// Skips the three "$" slots written by the base BuildStringSTEP, which the base parser
			// leaves unread.
			for (int i = 0; i < 3; i++)
				ParserSTEP.NextToken(strDef, ref ipos, len);
			mConnectionConstraint = ParseLink<IfcConnectionPointEccentricity>(strDef, ref ipos, len);
		}
	}
}
