/*
 * A slab element built from a planar brep face and a slab type. The face outline becomes a closed
 * polyline profile extruded to the layer set's depth, and the slab is linked to its type and to a
 * layer set usage. In STEP its predefined type follows the IfcElement attributes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.STEP;
using static ZenviNia.Ifc.IfcRepresentationItem;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcSlab : IfcElement
	{
		internal IfcSlabTypeEnum mPredefinedType = IfcSlabTypeEnum.NOTDEFINED;
		internal IfcSlab() : base() { }
		// The planar face of brep extruded through the type's layer set along its normal (or
		// against it when not positive), starting offset from the face; placed absolutely unless a
		// placement is given. ids takes the step ids of what is made.
		public IfcSlab(IfcSpatialElement host, IfcSlabType type, Brep brep, double offset, bool positive, IfcLocalPlacement placement, ConvertCurveOptions options, List<int> ids)
			: base(host, placement ?? new IfcLocalPlacement(new IfcAxis2Placement3D(host.Database, Plane.WorldXY)), null)
		{
			// The step id of the slab itself; together with NextStepId at the end, it bounds every
			// entity made after it here.
			int first = mStepId;
			DatabaseIfc db = mDatabase;
			BrepFace face = brep.Faces[0];
			// One vertex per trim of the outer loop, taken at the trim's start along the loop
			// direction; inner loops are not used.
			List<Point3d> outline = face.OuterLoop.Trims.Select(t => t.IsReversed() ? t.Edge.PointAtEnd : t.Edge.PointAtStart).ToList();
			// The outline is closed with its first point so a plane can be fitted, and then each
			// vertex must lie within the tolerance of that plane.
			if (!new PolylineCurve(outline.Concat(outline.Take(1))).TryGetPlane(out Plane plane) || outline.Any(p => Math.Abs(plane.DistanceTo(p)) > options.Tolerance))
				throw new Exception("Slab face is not planar");
			Interval u = face.Domain(0), v = face.Domain(1);
			// The normal is sampled at the middle of the face's parameter domain.
			Vector3d normal = face.NormalAt(u.Mid, v.Mid);
			if (face.OrientationIsReversed)
				normal = -normal;
			// Flipping makes the plane normal agree with the face normal, so local Z points out of
			// the face.
			if (plane.Normal * normal < 0)
				plane.Flip();
			Transform toPlane = Transform.PlaneToPlane(plane, Plane.WorldXY);
			// Coordinates move into the plane's own frame, so Z is about zero and X,Y form the
			// profile. The shoelace sum that follows is negative for a clockwise outline; for
			// example, (0,0),(1,0),(1,1),(0,1) sums to 2 and is kept as it is.
			List<Point3d> local = outline.Select(p => { p.Transform(toPlane); return p; }).ToList();
			// Profile curves run anticlockwise in their plane.
			if (options.AutoOrient && local.Select((p, i) => p.X * local[(i + 1) % local.Count].Y - local[(i + 1) % local.Count].X * p.Y).Sum() < 0)
				local.Reverse();
			List<IfcCartesianPoint> points = local.Select(p => new IfcCartesianPoint(db, p.X, p.Y)).ToList();
			// The same point object closes the polyline.
			points.Add(points[0]);
			IfcArbitraryClosedProfileDef profile = new IfcArbitraryClosedProfileDef(type.Name, new IfcPolyline(points));
			IfcMaterialLayerSet layerSet = type.getLayerSet();
			// The depth is twice the layer set's midXY, or zero when there is no layer set.
			double depth = layerSet == null ? 0 : layerSet.midXY * 2;
			// The profile plane is shifted by offset along the normal; the extrusion then runs
			// along local +Z or −Z according to positive.
			plane.Origin = plane.Origin + plane.Normal * offset;
			IfcExtrudedAreaSolid solid = new IfcExtrudedAreaSolid(profile, new IfcAxis2Placement3D(db, plane), new IfcDirection(db, new Vector3d(0, 0, positive ? 1 : -1)), depth);
			mRepresentation = new IfcProductDefinitionShape(new IfcShapeRepresentation("SweptSolid", solid));
			mPredefinedType = type.mPredefinedType;
			// Created only to link the slab to its type; the object is not kept here.
			new IfcRelDefinesByType(type, this);
			if (layerSet != null)
				MaterialSelect = new IfcMaterialLayerSetUsage(layerSet, positive, offset);
			// Adds ids from the slab's own up to the last one created; for example, first 100 and
			// NextStepId 107 adds 100 to 106.
			ids.AddRange(Enumerable.Range(first, db.NextStepId - first));
		}
		protected override string BuildStringSTEP(ReleaseVersion release) { return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType); }
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcSlabTypeEnum>(strDef, ref ipos, len);
		}
	}
}
