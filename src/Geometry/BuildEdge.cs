using System;

namespace ZenviNia.Geometry
{
	public class BuildEdge
	{
		public BuildFace Face;
		public BuildVertex Start, End;
		public BuildEdge(BuildFace face, BuildVertex start, BuildVertex end)
		{
			Face = face;
			Start = start;
			End = end;
		}
		public string Key { get { return GetKey(Start, End); } }
		// The key ignores direction, so the two faces on either side of an edge find the same edge.
		public static string GetKey(BuildVertex a, BuildVertex b)
		{
			return Math.Min(a.Id, b.Id) + "_" + Math.Max(a.Id, b.Id);
		}
	}
}
