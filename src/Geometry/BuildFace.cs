using System.Collections.Generic;
using Rhino.Geometry;

namespace ZenviNia.Geometry
{
	public class BuildFace
	{
		public int Index;
		public Plane Plane;
		public List<BuildLoop> Loops = new List<BuildLoop>();
		// A face with a context registers itself there under its index.
		public BuildFace(BrepBuildContext context, int index, Plane plane)
		{
			Index = index;
			Plane = plane;
			if (context != null)
				context.Faces[index] = this;
		}
	}
}
