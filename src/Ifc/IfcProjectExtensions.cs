using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Ifc
{
	// The conversion of an IFC project's structural analysis models into the own model.
	public static class IfcProjectExtensions
	{
		// Adds the nodes, supports, materials, sections and frames of the project's structural
		// analysis models to model, lengths in metres. Nodes are first moved onto the option's
		// planes and storeys within their tolerances (in the document's units), then merged within
		// NodeSeekTolerance. Names found in the mapping files (lines "ifc name,model name", or with
		// ';' as the Karamba export's mapping lines have it) refer to materials and sections of the
		// analysis program's libraries. A member is taken in when an included filter for its class
		// matches it or when no included filter is for its class (the components' default
		// IfcBuiltElement filter is for physical elements), and left out when an excluded filter
		// matches it; a connection of left-out members only is left out with them.
		// Surface members become areas on the nodes of their face's outer bound, with a shell
		// section of their thickness and material. Load cases become load patterns (by name, the
		// type from the action source, the self weight multiplier from the factor along -Z) and
		// their actions loads in SI units: single forces on connections node loads, constant
		// linear forces on curve members uniform loads on the member's frames (in kN/m), and
		// planar forces on surface members uniform area loads, one load per non-zero component.
		public static void extractStructureAnalysis(this IfcProject project, StructureAnalysisModel model, IfcStructuralAnalysisModel.ConvertFromIfcOptions options)
		{
			AnalysisData ad = model.AnalysisData;
			double scale = project.Database.ScaleSI;
			IfcStructuralAnalysisModel.DetectOptions detect = options.mDetect ?? new IfcStructuralAnalysisModel.DetectOptions(scale);
			// The tolerances, given in document units, in metres.
			double seek = detect.NodeSeekTolerance / GGRhino.GGRhino.mScaleToCAD, vertical = detect.VerticalTolerance / GGRhino.GGRhino.mScaleToCAD;
			// File lengths to document lengths, in which the option's planes are given.
			double toDocument = scale * GGRhino.GGRhino.mScaleToCAD;
			Dictionary<string, string> materialMap = readMap(options.MappingMaterialsFilename), profileMap = readMap(options.MappingProfilesFilename);
			List<Line> gridLines = !detect.ProjectNodesToGrids ? new List<Line>() : project.Extract<IfcGrid>().SelectMany(g => g.mUAxes.Concat(g.mVAxes).Select(a => a.mAxisCurve).OfType<IfcPolyline>().Where(x => x.mPoints.Count > 1).Select(x =>
			{
				Point3d a = x.mPoints[0].Location, b = x.mPoints[x.mPoints.Count - 1].Location;
				if (g.ObjectPlacement != null)
				{
					a.Transform(g.ObjectPlacement.Transform);
					b.Transform(g.ObjectPlacement.Transform);
				}
				return new Line(a, b);
			})).ToList();
			List<double> elevations = detect.ProjectNodesToStories ? project.Extract<IfcBuildingStorey>().Select(x => x.Elevation).ToList() : new List<double>();
			Dictionary<IfcStructuralPointConnection, SapNode> nodes = new Dictionary<IfcStructuralPointConnection, SapNode>();
			Dictionary<IfcMaterial, StructMaterial> materials = new Dictionary<IfcMaterial, StructMaterial>();
			Dictionary<string, SAPSect> sections = new Dictionary<string, SAPSect>();
			Dictionary<IfcStructuralMember, List<int>> frameIds = new Dictionary<IfcStructuralMember, List<int>>(), areaIds = new Dictionary<IfcStructuralMember, List<int>>();

			SapNode node(IfcStructuralPointConnection c)
			{
				if (nodes.TryGetValue(c, out SapNode found))
					return found;
				Point3d pt = c.Vertex.VertexGeometry.Location;
				if (c.ObjectPlacement != null)
					pt.Transform(c.ObjectPlacement.Transform);
				foreach (IfcStructuralAnalysisModel.ProjectionPlaneCurve p in detect.HorizontalPlanes.Concat(detect.ProjectionPlanes))
					onto(p, ref pt, toDocument);
				double z = pt.Z;
				if (elevations.Any(x => Math.Abs(x - z) * scale <= vertical))
					pt.Z = elevations.OrderBy(x => Math.Abs(x - z)).First();
				foreach (Line l in gridLines)
				{
					Point3d onLine = new Line(new Point3d(l.From.X, l.From.Y, pt.Z), new Point3d(l.To.X, l.To.Y, pt.Z)).ClosestPoint(pt, false);
					if (onLine.DistanceTo(pt) * scale <= seek)
						pt = onLine;
				}
				bool supported = detect.RestraintPlanes.Any(x => onto(x, ref pt, toDocument));
				int level = Math.Max(1, c.ID);
				SapNode sn = ad.allocateNode(pt * scale, ref level, seek, out bool _);
				IfcBoundaryNodeCondition bc = c.AppliedCondition;
				bool[] fixity = bc == null ? new bool[6] : new bool[] { rigid(bc.TranslationalStiffnessX), rigid(bc.TranslationalStiffnessY), rigid(bc.TranslationalStiffnessZ),
					bc.RotationalStiffnessX?.Rigid ?? false, bc.RotationalStiffnessY?.Rigid ?? false, bc.RotationalStiffnessZ?.Rigid ?? false };
				if (supported)
					fixity[0] = fixity[1] = fixity[2] = true;
				if (fixity.Any(x => x))
					sn.structRestraint = new StructNodeRestraint(fixity[0], fixity[1], fixity[2], fixity[3], fixity[4], fixity[5]);
				return nodes[c] = sn;
			}
			StructMaterial material(IfcMaterial m)
			{
				if (m == null)
					return null;
				if (materials.TryGetValue(m, out StructMaterial found))
					return found;
				StructMaterial sm;
				if (materialMap.TryGetValue(m.Name, out string mapped))
					sm = new StructMaterial(ad.mStructMaterials.allocateID(1), mapped) { Status = StructObj.STATUS.EXTERNAL };
				else
				{
					sm = m.convert();
					sm.mId = ad.mStructMaterials.allocateID(1);
					Enum.TryParse(m.Category ?? "", true, out sm.mMaterialType);
				}
				ad.mStructMaterials.Add(sm);
				return materials[m] = sm;
			}
			SAPSect section(IfcProfileDef p, StructMaterial sm)
			{
				string key = p.Name + "\n" + sm?.Name;
				if (sections.TryGetValue(key, out SAPSect found))
					return found;
				StructBaseProperties properties = null;
				if (profileMap.TryGetValue(p.Name ?? "", out string mapped) || (properties = profile(p, scale)) == null)
					found = new SAPSect(ad.mFrameSections.allocateID(1), mapped ?? p.Name, sm) { Status = StructObj.STATUS.EXTERNAL };
				else
					found = new SAPSect(ad.mFrameSections.allocateID(1), p.Name, sm) { StructProperty = properties };
				ad.mFrameSections.Add(found);
				return sections[key] = found;
			}
			SAPAreaProp shell(double thickness, StructMaterial sm)
			{
				if (thickness <= 0 && sm == null)
					return null;
				string name = (sm == null ? "" : sm.Name + " ") + "Th" + Math.Round(thickness, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);
				SAPAreaProp found = ad.mAreaProps.getByName(name);
				if (found == null)
				{
					found = new SAPShell(ad.mAreaProps.allocateID(1), name, ShellType.Shell, false, sm == null ? "" : sm.Name, 0, thickness, thickness, System.Drawing.Color.Empty, null) { mMatIndex = sm == null ? 0 : sm.mId };
					ad.mAreaProps.Add(found);
				}
				return found;
			}
			SAPLoadPattern pattern(IfcStructuralLoadGroup g)
			{
				SAPLoadPattern found = ad.mLoadPatterns.getByName(g.Name ?? "");
				if (found == null)
				{
					Vector3d sw = g is IfcStructuralLoadCase lc ? lc.SelfWeightVector : Vector3d.Unset;
					int type = Array.IndexOf(SAPLoadPattern.IfcActionSources, g.ActionSource);
					found = new SAPLoadPattern(ad.mLoadPatterns.allocateID(1), g.Name ?? "", type < 0 ? SAPLoadPattern.LOADTYPE.DEAD : (SAPLoadPattern.LOADTYPE)type, sw.IsValid ? -sw.Z : 0);
					ad.mLoadPatterns.Add(found);
				}
				return found;
			}
			void addLoad(StructLoad load)
			{
				load.mId = ad.mStructLoads.allocateID(1);
				ad.mStructLoads.Add(load);
			}

			foreach (IfcStructuralAnalysisModel sam in project.Extract<IfcStructuralAnalysisModel>())
			{
				List<IfcObjectDefinition> items = sam.IsGroupedBy.SelectMany(x => x.RelatedObjects).ToList();
				List<IfcStructuralMember> members = items.OfType<IfcStructuralMember>().ToList(), taken = members.Where(m => (!options.includedFilterList.Any(f => f.filterClass != null && f.filterClass.Applies(m)) ||
					options.includedFilterList.Any(f => f.Matches(m))) && !options.excludedFilterList.Any(f => f.Matches(m))).ToList();
				Func<IEnumerable<IfcStructuralMember>, IEnumerable<IfcStructuralConnection>> connections = x => x.SelectMany(m => m.ConnectedBy).Select(r => r.RelatedStructuralConnection);
				HashSet<IfcStructuralConnection> leftOut = new HashSet<IfcStructuralConnection>(connections(members.Except(taken)).Except(connections(taken)));
				foreach (IfcStructuralPointConnection c in items.OfType<IfcStructuralPointConnection>().Where(x => !leftOut.Contains(x)))
					node(c);
				foreach (IfcStructuralCurveMember m in taken.OfType<IfcStructuralCurveMember>())
				{
					List<SapNode> ends = m.ConnectedBy.Select(x => x.RelatedStructuralConnection).OfType<IfcStructuralPointConnection>().Take(2).Select(node).ToList();
					if (ends.Count < 2 || ends[0] == ends[1])
						continue;
					IfcMaterial mat = null;
					IfcProfileDef prof = null;
					m.MaterialProfile(ref mat, ref prof);
					StructMaterial sm = material(mat);
					SAPSect sect = prof == null ? null : section(prof, sm);
					Vector3d axis = m.Axis == null ? Vector3d.Unset : m.Axis.Vector;
					if (m.Axis != null && m.ObjectPlacement != null)
						axis.Transform(m.ObjectPlacement.Transform);
					// Split at the nodes on the member between its ends when asked.
					Line line = new Line(ends[0].m_Location, ends[1].m_Location);
					if (detect.SplitMembersToElements)
					{
						Vector3d dir = line.To - line.From;
						Func<SapNode, double> at = n => (n.m_Location - line.From) * dir / (dir * dir);
						ends.InsertRange(1, nodes.Values.Distinct().Where(n => !ends.Contains(n) && at(n) > 0 && at(n) < 1 && line.DistanceTo(n.m_Location, true) <= seek).OrderBy(at).ToList());
					}
					frameIds[m] = new List<int>();
					for (int i = 1; i < ends.Count; i++)
					{
						SAPFrame f = new SAPFrame(ad.mFrames.allocateID(Math.Max(1, m.ID)), sect == null ? 0 : sect.mId, ends[i - 1].mId, ends[i].mId);
						// The axis is the member's local z; the model orients by its local y.
						if (axis.IsValid)
							f.mOrientationVector = Vector3d.CrossProduct(axis, ends[i].m_Location - ends[i - 1].m_Location);
						ad.addFrame(f);
						frameIds[m].Add(f.mId);
					}
				}
				Dictionary<IfcVertexPoint, IfcStructuralPointConnection> vertices = new Dictionary<IfcVertexPoint, IfcStructuralPointConnection>();
				foreach (IfcStructuralPointConnection c in items.OfType<IfcStructuralPointConnection>().Where(x => !leftOut.Contains(x) && x.Vertex != null))
					vertices[c.Vertex] = c;
				foreach (IfcStructuralSurfaceMember m in taken.OfType<IfcStructuralSurfaceMember>())
				{
					Func<Point3d, SapNode> at = pt =>
					{
						if (m.ObjectPlacement != null)
							pt.Transform(m.ObjectPlacement.Transform);
						int level = 1;
						return ad.allocateNode(pt * scale, ref level, seek, out bool _);
					};
					IfcLoop loop = m.Representation == null ? null : m.Representation.Extract<IfcFace>().Select(x => x.getBounds().FirstOrDefault()).Where(x => x != null).Select(x => x.Bound).FirstOrDefault();
					List<SapNode> corners = loop is IfcEdgeLoop edges ? edges.mEdgeList.Select(e => vertices.TryGetValue(e.mEdgeStart, out IfcStructuralPointConnection c) ? node(c) : at(e.mEdgeStart.VertexGeometry.Location)).ToList() :
						loop is IfcPolyLoop poly ? poly.Polygon.Select(x => at(x.Location)).ToList() : new List<SapNode>();
					corners = corners.Distinct().ToList();
					if (corners.Count < 3)
						continue;
					SAPAreaProp prop = shell(double.IsNaN(m.Thickness) ? 0 : m.Thickness * scale, material(m.MaterialSelect as IfcMaterial));
					SAPArea area = new SAPArea(ad.mSapAreas.allocateID(Math.Max(1, m.ID)), prop == null ? 0 : prop.mId, corners.Select(x => x.mId).ToArray());
					ad.addArea(area);
					areaIds[m] = new List<int> { area.mId };
				}
				foreach (IfcStructuralLoadGroup g in sam.LoadedBy.Where(x => x.PredefinedType == IfcLoadGroupTypeEnum.LOAD_CASE))
				{
					SAPLoadPattern lp = pattern(g);
					foreach (IfcStructuralAction action in g.IsGroupedBy.SelectMany(x => x.RelatedObjects).OfType<IfcStructuralAction>())
					{
						IfcStructuralItem item = action.AssignedToStructuralItem == null ? null : action.AssignedToStructuralItem.RelatingElement as IfcStructuralItem;
						IfcStructuralLoad load = action.AppliedLoad;
						AxisReference axis = action.GlobalOrLocal == IfcGlobalOrLocalEnum.GLOBAL_COORDS ? AxisReference.GLOBAL : AxisReference.LOCAL;
						// The non-zero components as (direction, value), each value times factor.
						Func<int, double, IEnumerable<Tuple<DIRECTION, double>>> components = (n, factor) => Enumerable.Range(0, n).Where(i => load.Value(i) != 0).Select(i => Tuple.Create((DIRECTION)i, load.Value(i) * factor));
						List<int> ids;
						if (item is IfcStructuralPointConnection c && load is IfcStructuralLoadSingleForce f && !leftOut.Contains(c))
							addLoad(new StructLoadNode(lp.mId, node(c).mId, f.Force, f.Moment * scale) { mGlobal = axis == AxisReference.GLOBAL });
						else if (action is IfcStructuralCurveAction ca && ca.mPredefinedType == IfcStructuralCurveActivityTypeEnum.CONST && load is IfcStructuralLoadLinearForce && item is IfcStructuralMember cm && frameIds.TryGetValue(cm, out ids))
						{
							foreach (Tuple<DIRECTION, double> t in components(6, 1.0))
								foreach (int id in ids)
									addLoad(new StructLoadBeamUDL(id, lp, axis, ca.mProjected, t.Item1, t.Item2 / (t.Item1 < DIRECTION.XX ? scale : 1) / 1000));
						}
						else if (action is IfcStructuralPlanarAction pa && load is IfcStructuralLoadPlanarForce && item is IfcStructuralMember sm && areaIds.TryGetValue(sm, out ids))
						{
							foreach (Tuple<DIRECTION, double> t in components(3, 1 / (scale * scale)))
								foreach (int id in ids)
									addLoad(new SAPLoadAreaUniform(id, lp.mId, t.Item2, axis, pa.mProjected, (CARTAXIS)(int)t.Item1));
						}
					}
				}
			}
		}
		private static bool rigid(IfcTranslationalStiffnessSelect s) { return s != null && s.Rigid; }
		// Moves pt (in the file's units) onto the plane, given in the document's units, when within its tolerance.
		private static bool onto(IfcStructuralAnalysisModel.ProjectionPlaneCurve p, ref Point3d pt, double toDocument)
		{
			Point3d onPlane = pt * toDocument;
			if (!p.Project(ref onPlane))
				return false;
			pt = onPlane / toDocument;
			return true;
		}
		private static Dictionary<string, string> readMap(string path)
		{
			Dictionary<string, string> map = new Dictionary<string, string>();
			if (string.IsNullOrEmpty(path) || !File.Exists(path))
				return map;
			foreach (string[] fields in File.ReadAllLines(path).Select(x => x.Split(',', ';')).Where(x => x.Length > 1 && x[0].Trim().Length > 0))
				map[fields[0].Trim()] = fields[1].Trim();
			return map;
		}
		// The model's profile for the IFC profile's shape, lengths scaled, or null for other shapes.
		private static StructBaseProperties profile(IfcProfileDef p, double scale)
		{
			Func<IfcParameterizedProfileDef, int, double> d = (x, i) => double.IsNaN(x.mValues[i]) ? 0 : x.mValues[i] * scale;
			if (p is IfcCShapeProfileDef c)
				return new StructCProperties(p.Name, d(c, 0), d(c, 1), d(c, 3), d(c, 2), d(c, 4));
			if (p is IfcUShapeProfileDef u)
				return new StructChannelProperties(p.Name, d(u, 0), d(u, 1), d(u, 2), d(u, 3), d(u, 4), d(u, 5));
			if (p is IfcIShapeProfileDef i)
				return new StructIProperties(p.Name, d(i, 1), d(i, 0), d(i, 2), d(i, 3), d(i, 4));
			if (p is IfcRectangleHollowProfileDef rh)
				return new StructRHSProperties(p.Name, d(rh, 1), d(rh, 0), d(rh, 2), d(rh, 2));
			if (p is IfcRectangleProfileDef r)
				return new StructRectProperties(p.Name, d(r, 1), d(r, 0));
			if (p is IfcCircleHollowProfileDef ch)
				return new StructCHSProperties(p.Name, 2 * d(ch, 0), d(ch, 1));
			if (p is IfcCircleProfileDef circle)
				return new StructCircProperties(p.Name, 2 * d(circle, 0));
			if (p is IfcCompositeProfileDef composite && composite.mProfiles.Count == 2 && composite.mProfiles[0] is IfcUShapeProfileDef pu && composite.mProfiles[1] is IfcMirroredProfileDef)
			{
				double x = pu.Position == null ? d(pu, 1) : pu.Position.mLocation.mX * scale;
				return new StructChannelDoubleProperties(p.Name, d(pu, 0), d(pu, 1), d(pu, 2), d(pu, 3), d(pu, 4), d(pu, 5), 2 * x - d(pu, 1));
			}
			return null;
		}
	}
}
