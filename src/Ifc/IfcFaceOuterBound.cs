/*
 * Face bound that a face treats as its outer boundary when it orders its bounds.
 */
using System;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcFaceOuterBound : IfcFaceBound
	{
		internal IfcFaceOuterBound() : base() { }
		public IfcFaceOuterBound(IfcLoop bound, bool orientation) : base(bound, orientation) { }
	}
}
