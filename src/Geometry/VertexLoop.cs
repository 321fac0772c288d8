/*
 * A list type for an ordered loop of loop vertices.
 */
using System.Collections.Generic;

namespace ZenviNia.Geometry
{
	public class VertexLoop : List<LoopVertex> { }
}
