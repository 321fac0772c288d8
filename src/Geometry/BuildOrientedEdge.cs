/*
 * Views an edge in either direction: when reversed, Start and End swap the edge's ends without
 * changing the edge.
 */
namespace ZenviNia.Geometry
{
	public class BuildOrientedEdge
	{
		public BuildEdge Edge;
		private bool mReversed;
		public BuildOrientedEdge(BuildEdge edge, bool reversed)
		{
			Edge = edge;
			mReversed = reversed;
		}
		public BuildVertex Start { get { return mReversed ? Edge.End : Edge.Start; } }
		public BuildVertex End { get { return mReversed ? Edge.Start : Edge.End; } }
	}
}
