/*
 * Groups the items and load groups of a structural analysis model, and carries the options for
 * converting one. A model built on a spatial element gets a placement under that element, and each
 * item created on the model reuses it. Load groups made on the model add themselves to LoadedBy,
 * so the model writes them. FindOrCreatePoint reuses a point connection the model already groups
 * before making a new one. The nested option classes hold class filters, node tolerances and
 * projection planes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Geometry;
using ZenviNia.STEP;

namespace ZenviNia.Ifc
{
	[Serializable]
	public class IfcStructuralAnalysisModel : IfcGroup
	{
		internal IfcAnalysisModelTypeEnum mPredefinedType = IfcAnalysisModelTypeEnum.LOADING_3D;
		internal List<IfcStructuralLoadGroup> mLoadedBy = new List<IfcStructuralLoadGroup>();
		internal IfcLocalPlacement mSharedPlacement = null;
		public IfcLocalPlacement SharedPlacement { get { return mSharedPlacement; } }
		public List<IfcStructuralLoadGroup> LoadedBy { get { return mLoadedBy; } }
		internal IfcStructuralAnalysisModel() : base() { }
		public IfcStructuralAnalysisModel(IfcSpatialElement spatial, string name, IfcAnalysisModelTypeEnum type) : base(spatial.Database)
		{
			Name = name;
			mPredefinedType = type;
			// The shared placement sits in the spatial element's placement with world XY axes, so
			// items on it take that element's frame.
			mSharedPlacement = new IfcLocalPlacement(spatial.ObjectPlacement, new IfcAxis2Placement3D(spatial.Database, Plane.WorldXY));
			// Only a building gets the services relationship; other spatial elements stay
			// unlinked.
			if (spatial is IfcBuilding building)
				new IfcRelServicesBuildings(this, building);
		}
		// The model's point connection within tolerance of point, or a new one numbered id with condition.
		public IfcStructuralPointConnection FindOrCreatePoint(Point3d point, IfcBoundaryNodeCondition condition, double tolerance, int id)
		{
			// Searches the objects of every grouping relationship of the model, in order, and
			// takes the first point connection strictly closer than tolerance. With tolerance
			// 0.01, a node 0.005 away is reused and one 0.01 away is not. Only a newly made
			// connection gets condition.
			IfcStructuralPointConnection found = mIsGroupedBy.SelectMany(x => x.mRelatedObjects).OfType<IfcStructuralPointConnection>().FirstOrDefault(x => x.Coordinates.DistanceTo(point) < tolerance);
			if (found == null)
				found = new IfcStructuralPointConnection(this, point, id) { AppliedCondition = condition };
			return found;
		}
		protected override string BuildStringSTEP(ReleaseVersion release)
		{
			// Writes PredefinedType, then $ for the 2D plane orientation, then LoadedBy (or $ when
			// empty), then $ for results. SharedPlacement follows only after IFC2x3, whose entity
			// lacks it.
			return base.BuildStringSTEP(release) + "," + ParserSTEP.EnumToString(mPredefinedType) + ",$," + (mLoadedBy.Count == 0 ? "$" : ParserSTEP.ListLinkToString(mLoadedBy)) + ",$" +
				(release == ReleaseVersion.IFC2x3 ? "" : "," + ParserSTEP.LinkToString(mSharedPlacement));
		}
		internal override void ParseStepFaces(string strDef, ref int ipos, ReleaseVersion schema, int len, ConcurrentDictionary<int, BaseClassIfc> dictionary)
		{
			base.ParseStepFaces(strDef, ref ipos, schema, len, dictionary);
			mPredefinedType = ParseEnum<IfcAnalysisModelTypeEnum>(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			mLoadedBy = ParseLinks<IfcStructuralLoadGroup>(strDef, ref ipos, len);
			ParserSTEP.NextToken(strDef, ref ipos, len);
			// Records as short as the IFC2x3 form end here and leave no shared placement.
			mSharedPlacement = ipos < len ? ParseLink<IfcLocalPlacement>(strDef, ref ipos, len) : null;
		}

		[Serializable]
		public class ConvertFromIfcOptions
		{
			public bool AnalysisMembersOnly = true, GenerateFiniteElements = false;
			public DetectOptions mDetect = null;
			public List<ClassFilter> includedFilterList = new List<ClassFilter>(), excludedFilterList = new List<ClassFilter>();
			public string MappingMaterialsFilename = "", MappingProfilesFilename = "";
			public ConvertFromIfcOptions() : this(1) { }
			public ConvertFromIfcOptions(double scaleSI) : this(new DetectOptions(scaleSI)) { }
			public ConvertFromIfcOptions(DetectOptions detect) { mDetect = detect; }

			[Serializable]
			public class ClassFilter
			{
				public ApplicableFilter filterClass = null;
				public List<string> typeContains = new List<string>(), nameContains = new List<string>(), tagContains = new List<string>(), descContains = new List<string>();
				public ClassFilter() { }
				public ClassFilter(ApplicableFilter filter) { filterClass = filter; }
				public ClassFilter(ApplicableFilter filter, List<string> types, List<string> names, List<string> tags, List<string> descriptions) : this(filter)
				{
					typeContains = types;
					nameContains = names;
					tagContains = tags;
					descContains = descriptions;
				}
				// Whether obj is of the filter's classes and, for each list given, its object type, name, tag or
				// description contains one of the list's strings (without case).
				internal bool Matches(IfcObject obj)
				{
					// A null or empty list accepts any value. Otherwise the value must be non-null
					// and contain one entry, ignoring case: nameContains ["beam"] matches "Steel
					// BEAM 2" but not a null name.
					Func<List<string>, string, bool> has = (list, value) => list == null || list.Count == 0 || (value != null && list.Any(x => value.IndexOf(x, StringComparison.OrdinalIgnoreCase) >= 0));
					// With no class filter nothing matches. The tag is read only from elements, so
					// a non-empty tag list rejects any other object.
					return filterClass != null && filterClass.Applies(obj) && has(typeContains, obj.ObjectType) && has(nameContains, obj.Name) && has(tagContains, (obj as IfcElement)?.mTag) && has(descContains, obj.Description);
				}
			}
		}
		// Tolerances are lengths in the document's units, as the options component gives them; the
		// defaults are set in metres and scaled to the document, whatever the file's scaleSI.
		[Serializable]
		public class DetectOptions
		{
			public double NodeSeekTolerance, VerticalTolerance, BraceNodeSeekTolerance, FlexTolerance = 1e-6, OpeningThresholdTolerance;
			public bool SplitMembersToElements = false, ProjectNodesToStories = false, ProjectNodesToGrids = false;
			public List<ProjectionPlaneCurve> HorizontalPlanes = new List<ProjectionPlaneCurve>(), ProjectionPlanes = new List<ProjectionPlaneCurve>(), RestraintPlanes = new List<ProjectionPlaneCurve>();
			public DetectOptions(double scaleSI)
			{
				// With a factor of 1000, the seek and vertical tolerances become 1, the brace
				// tolerance 10 and the opening threshold 100.
				double toDocument = GGRhino.GGRhino.mScaleToCAD;
				NodeSeekTolerance = 0.001 * toDocument;
				VerticalTolerance = 0.001 * toDocument;
				BraceNodeSeekTolerance = 0.01 * toDocument;
				OpeningThresholdTolerance = 0.1 * toDocument;
			}
		}
		// A plane, optionally bounded by a closed curve in it, that takes the nodes within tolerance.
		[Serializable]
		public class ProjectionPlaneCurve
		{
			public Plane Plane;
			public Curve Curve = null;
			public double PlanTolerance = 0, Tolerance;
			public ProjectionPlaneCurve(Plane plane, double tolerance) { Plane = plane; Tolerance = tolerance; }
			public ProjectionPlaneCurve(Plane plane, Curve curve, double tolerance) : this(plane, tolerance) { Curve = curve; }
			public ProjectionPlaneCurve(Plane plane, Curve curve, double planTolerance, double tolerance) : this(plane, curve, tolerance) { PlanTolerance = planTolerance; }
			internal bool Project(ref Point3d point)
			{
				// A point passes when its foot on the plane is within Tolerance and, if there is a
				// curve, inside the curve; it is then moved to the foot, and on failure left
				// unchanged. With the XY plane and Tolerance 0.01, (1,2,0.005) becomes (1,2,0) and
				// (1,2,0.02) is rejected.
				Point3d onPlane = Plane.ClosestPoint(point);
				if (onPlane.DistanceTo(point) > Tolerance || (Curve != null && !Inside(onPlane)))
					return false;
				point = onPlane;
				return true;
			}
			// Inside the curve's outline in the plane, or within PlanTolerance of it.
			private bool Inside(Point3d p)
			{
				if (!Curve.TryGetPolyline(out Polyline pl))
					pl = PlaneTools.ToPolyline(Curve, PlanTolerance, PlanTolerance, 0, 1, ggBasic.DEGREES_TO_RADIANS);
				double x = (p - Plane.Origin) * Plane.XAxis, y = (p - Plane.Origin) * Plane.YAxis;
				List<Point2d> pts = pl.Select(q => new Point2d((q - Plane.Origin) * Plane.XAxis, (q - Plane.Origin) * Plane.YAxis)).ToList();
				bool inside = false;
				// Even-odd ray test: each edge that straddles the point's y and crosses to the
				// right of the point flips the result.
				for (int i = 0, j = pts.Count - 1; i < pts.Count; j = i++)
				{
					if ((pts[i].Y > y) != (pts[j].Y > y) && x < (pts[j].X - pts[i].X) * (y - pts[i].Y) / (pts[j].Y - pts[i].Y) + pts[i].X)
						inside = !inside;
				}
				// Points outside the outline but within PlanTolerance of a segment still count,
				// which also settles points lying on the boundary.
				return inside || Enumerable.Range(1, pl.Count - 1).Any(i => new Line(pl[i - 1], pl[i]).DistanceTo(p, true) <= PlanTolerance);
			}
		}
	}
}
