/*
 * A placement given relative to another placement or, when none is set, to the world. Transform
 * walks up that chain, composing each level's plane change so the result maps local coordinates to
 * world ones. STEP writing and reading use the same two fields in the same order.
 */
using System;
using System.Collections.Concurrent;
using Rhino.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcLocalPlacement : BaseClassIfc
	{
		internal IfcLocalPlacement mPlacementRelTo = null;
		internal IfcAxis2Placement3D mRelativePlacement = null;
		// From this placement's coordinates to the world's.
		public Transform Transform
		{
			get
			{
				Transform t = Transform.PlaneToPlane(Plane.WorldXY, mRelativePlacement.Plane);
				// The parent's transform is multiplied on the left, so this level's change is
				// applied first and the parent's after it.
				return mPlacementRelTo == null ? t : mPlacementRelTo.Transform * t;
			}
		}
		internal IfcLocalPlacement() : base() { }
		public IfcLocalPlacement(IfcAxis2Placement3D placement) : base(placement.Database) { mRelativePlacement = placement; }
		public IfcLocalPlacement(IfcLocalPlacement relativeTo, IfcAxis2Placement3D placement) : this(placement) { mPlacementRelTo = relativeTo; }
		protected override string BuildStringSTEP(ReleaseVersion release) { return ParserSTEP.LinkToString(mPlacementRelTo) + "," + ParserSTEP.LinkToString(mRelativePlacement); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			mPlacementRelTo = ParseLink<IfcLocalPlacement>(strDef, ref ipos, len);
			mRelativePlacement = ParseLink<IfcAxis2Placement3D>(strDef, ref ipos, len);
		}
	}
}
