/*
 * Holds structural model objects read from text records: a 2D polyline and two grid definitions.
 * Parse splits a record into fields with getFields, and FromFields reads them by position,
 * returning null when the keyword does not match. StructPolyLine stores its vertices flat at Z = 0
 * in model units and converts them to CAD units only when read through Polyline or added to a
 * Rhino document. The grid classes store their labels as strings that already include their
 * quotes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using ZenviNia.Structure;
using Rhino;
using Rhino.Collections;
using Rhino.Commands;
using Rhino.Display;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;
using Rhino.Geometry.Intersect;
using Rhino.Input;
using Rhino.Input.Custom;
using Rhino.UI;
using ZenviNia.GGRhino;
using ZenviNia.Structure.StructLists;
using Eto.Forms;



namespace ZenviNia.Structure
{
	public class StructPolyLine : StructObj
	{
		internal string Label;
		/// <summary>
		/// The constructors store vertices in model units with Z set to 0; conversion to CAD units
		/// happens only on the way out.
		/// </summary>
		internal Polyline Vertices;
		public Polyline Polyline
		{
			// Returns a fresh copy scaled about the origin by mScaleToCAD, so callers can change
			// it without touching Vertices.
			get
			{
				Polyline pl = new Polyline();
				pl.AddRange(Vertices);
				pl.Transform(Transform.Scale(Point3d.Origin, GGRhino.GGRhino.mScaleToCAD));
				return pl;
			}
		}
		internal int Layer = -1;
		internal PolyLineStyle LineType = PolyLineStyle.Open;
		internal enum PolyLineStyle
		{
			Open = 2,
			Closed = 3
		}
		public StructPolyLine()
		{ }
		internal StructPolyLine(int rhID, string str, Polyline pl)
		{
			mId = rhID;
			Label = str;
			Vertices = new Polyline();
			// Only X and Y are copied and any Z in the input is dropped, so a 3D polyline becomes
			// its plan projection.
			for (int i = 0; i < pl.Count; i++)
			{
				Point3d pt = pl[i];
				Vertices.Add(pt.X, pt.Y, 0);
			}
		}
		internal StructPolyLine(int rhID, string str, Polyline pl, int level, System.Drawing.Color color, PolyLineStyle sec)
		{
			mId = rhID;
			Label = str;
			Layer = level;
			LineType = sec;
			m_Color = color;
			Vertices = new Polyline();
			for (int i = 0; i < pl.Count; i++)
			{
				Point3d pt = pl[i];
				Vertices.Add(pt.X, pt.Y, 0);
			}
		}
		internal static StructPolyLine Parse(string str)
		{
			return FromFields(getFields(str));
		}
		internal static StructPolyLine FromFields(List<string> fields)
		{
			return FromFieldsScaled(fields, 1);
		}
		internal static StructPolyLine FromFieldsScaled(List<string> fields, double scale)
		{
			// The loop body runs at most once, because it either returns or breaks, so it only
			// serves to skip parsing when fields is null.
			while (fields != null)
			{
				int temp = 0;
				string format = ElementParser.splitKeyword(fields[0], ref temp);
				Polyline pl = new Polyline();
				if (string.Compare("PL", format, true) == 0)
				{
					// There are two record layouts. Any field count other than four means the
					// points follow a count; exactly four fields means all coordinates are packed
					// into fields[3].
					if (fields.Count != 4)
					{
						// Empty fields between values are skipped. Example: fields
						// PL,7,edge,,2,1,2,,3,4 give count 2 and points (1,2) and (3,4), with each
						// coordinate multiplied by scale. Reading past the end throws.
						int i = 3;
						while (fields[i] == "")
							i++;
						int count = int.Parse(fields[i++]);
						for (int j = 0; j < count; j++)
						{
							while (fields[i] == "") i++;
							double x = double.Parse(fields[i++], ggBasic.ni) * scale;
							while (fields[i] == "") i++;
							double y = double.Parse(fields[i++], ggBasic.ni) * scale;
							Point3d pt = new Point3d(x, y, 0);
							pl.Add(pt);
						}
					}
					else
					{
						// Coordinates are split on underscores, and also on the string-table
						// character when it differs from the decimal separator of ggBasic.ni, so a
						// decimal point is never used as a separator. The scale is applied only in
						// the counted layout.
						string sep = "_";
						if (ggBasic.ni.NumberDecimalSeparator != StringTable.sgk(24027))
							sep += StringTable.sgk(24027);
						char[] seps = sep.ToCharArray();
						string[] pts = fields[3].Split(seps, StringSplitOptions.RemoveEmptyEntries);
						// Values are read in X,Y pairs, so an odd number of values throws on pts[i
						// + 1].
						for (int i = 0; i < pts.Length; i += 2)
							pl.Add(new Point3d(double.Parse(pts[i], ggBasic.ni), double.Parse(pts[i + 1], ggBasic.ni), 0));
					}
					return new StructPolyLine(int.Parse(fields[1]), fields[2], pl);
				}
				break;
			}
			return null;
		}
		/// <summary>
		/// Builds a curve from the unscaled vertices, moves it into CAD space with mXformToCAD, and
		/// adds it with Label as its name and ToString() stored as user text. index is the layer
		/// index; the method returns true without checking the result of AddCurve.
		/// </summary>
		internal bool AddToDocument(RhinoDoc doc, int index)
		{
			PolylineCurve curve = new PolylineCurve(Vertices);
			curve.Transform(GGRhino.GGRhino.mXformToCAD);
			ObjectAttributes attr = doc.CreateDefaultAttributes();
			attr.Name = Label;
			attr.SetUserString(UserDataKeys.AttributeKey, ToString());
			attr.LayerIndex = index;
			doc.Objects.AddCurve(curve, attr);
			return true;
		}
	}
	/// <summary>
	/// SPAN and GRID here are separate types from those in StructGridSurface: they have MULTI and
	/// RIPPLE where the surface version has no MULTI and has LEGACY.
	/// </summary>
	public class StructGridPlane : StructObj
	{
		internal string ElementsLabel = "\"\"";
		public StructAxis Axis
		{
			// Index 0 means the global system, so a new cartesian axis is built on each call on a
			// horizontal plane at Elevation. Any other index is looked up in the model's grid
			// axes.
			get
			{
				if (AxisIndex == 0)
					return new StructAxis(0, "GCS", STRUCTAXISTYPE.CART, new Plane(new Point3d(0, 0, Elevation), Vector3d.ZAxis));
				return m_Model.AnalysisData.mGridAxes[AxisIndex];
			}
		}
		public StructList Elements
		{
			// Write-only setter that keeps only the list name, wrapped in double quotes, or an
			// empty quoted pair when the value is null.
			set { ElementsLabel = value == null ? "\"\"" : "\"" + value.Name + "\""; }
		}
		public SPAN Span
		{
			get { return SpanMode; }
			set { SpanMode = value; }
		}
		internal SPAN SpanMode = SPAN.MULTI;
		public double Angle
		{
			get { return AngleValue; }
			set { AngleValue = value; }
		}
		internal string Description = "\"8\"";
		internal int AxisIndex;
		internal double Elevation;
		internal double AngleValue;
		internal double PlaneToleranceValue = 0.01;
		public double PlaneTolerance
		{
			get { return PlaneToleranceValue; }
			set { PlaneToleranceValue = value; }
		}
		internal bool StoreyFlag = true;
		public bool IsStorey
		{
			get { return StoreyFlag; }
			set { StoreyFlag = value; }
		}
		internal GRID GridKind = GRID.PLANE_CORNER;
		public GRID Grid
		{
			get { return GridKind; }
			set { GridKind = value; }
		}
		internal double BelowValue, AboveValue;
		public double Below
		{
			get { return BelowValue; }
			set { BelowValue = value; }
		}
		public double Above
		{
			get { return AboveValue; }
			set { AboveValue = value; }
		}
		public enum SPAN { ONE, TWO, MULTI }
		public enum GRID { RIPPLE, PLANE_ASPECT, PLANE_SMOOTH, PLANE_CORNER };
		private enum Visibility
		{
			Hidden,
			Shown
		}
		public StructGridPlane() { }
		internal StructGridPlane(int id, string name, int axisID, double z)
		{
			mId = id;
			m_Name = name;
			AxisIndex = axisID;
			Elevation = z;
		}
	}
	public class StructGridSurface : StructObj
	{
		public StructList Elements
		{
			set { ElementsLabel = value == null ? "\"\"" : "\"" + value.Name + "\""; }
		}
		internal string ElementsLabel = "\"\"";
		public SPAN Span
		{
			get { return SpanValue; }
			set { SpanValue = value; }
		}
		public double Angle
		{
			get { return AngleValue; }
			set { AngleValue = value; }
		}
		internal string Comment = "\"EL_ALL\"";
		internal int SurfaceIndex;
		internal double PlaneToleranceValue = 0.01;
		public double PlaneTolerance
		{
			get { return PlaneToleranceValue; }
			set { PlaneToleranceValue = value; }
		}
		internal bool StoreyFlag = true;
		public bool IsStorey
		{
			get { return StoreyFlag; }
			set { StoreyFlag = value; }
		}
		internal GRID GridKind = GRID.PLANE_CORNER;
		public GRID Grid
		{
			get { return GridKind; }
			set { GridKind = value; }
		}
		internal double BelowValue, AboveValue;
		public double Below
		{
			get { return BelowValue; }
			set { BelowValue = value; }
		}
		public double Above
		{
			get { return AboveValue; }
			set { AboveValue = value; }
		}
		public enum LOADELEMENTS { D1, D2 }
		internal LOADELEMENTS LoadElementKind;
		public LOADELEMENTS LoadElementType
		{
			get { return LoadElementKind; }
			set { LoadElementKind = value; }
		}
		public enum SPAN { ONE, TWO }
		public enum GRID { LEGACY, PLANE_ASPECT, PLANE_SMOOTH, PLANE_CORNER };
		internal SPAN SpanValue = SPAN.ONE;
		internal double AngleValue;
		public bool mSimpleTribAreas = true;
		public StructGridSurface() { }
		internal StructGridSurface(int id, string name, int axisID)
		{
			mId = id;
			m_Name = name;
			SurfaceIndex = axisID;
		}
		internal static StructGridSurface Parse(string str)
		{
			return FromFields(getFields(str));
		}
		internal static StructGridSurface FromFields(List<string> fields)
		{
			while (fields != null)
			{
				int temp = 0;
				string format = ElementParser.splitKeyword(fields[0], ref temp);
				// Any keyword other than the string-table entry returns null. The integer that
				// splitKeyword returns through temp then selects the layout, and only layout 1 is
				// read.
				if (string.Compare(format, StringTable.sgk(23592), true) != 0)
					return null;
				switch (temp)
				{
					case 1:
						StructGridSurface gs = new StructGridSurface(int.Parse(fields[1]), fields[2], int.Parse(fields[3]));
						// Field 4 equal to 1 gives D1; any other number gives D2.
						if (int.Parse(fields[4]) == 1) gs.LoadElementKind = LOADELEMENTS.D1; else gs.LoadElementKind = LOADELEMENTS.D2;
						gs.ElementsLabel = fields[5];
						gs.PlaneToleranceValue = double.Parse(fields[6], ggBasic.ni);
						// Field 7 joins span and mode with an underscore, for example TWO_CONR.
						// TWO sets SpanValue, and CONR (case-sensitive) clears mSimpleTribAreas. A
						// token without an underscore throws on spans[1], and an unknown span name
						// leaves ONE, the enum default that TryParse writes on failure.
						string[] spans = fields[7].Split('_');
						Enum.TryParse(spans[0], true, out gs.SpanValue);
						if (string.Compare(spans[1], "CONR") == 0)
							gs.mSimpleTribAreas = false;
						gs.AngleValue = double.Parse(fields[8], ggBasic.ni);
						// An unrecognised grid name sets GridKind to LEGACY, the enum default,
						// rather than keeping the initial PLANE_CORNER.
						Enum.TryParse(fields[9], true, out gs.GridKind);
						return gs;
				}
				break;
			}
			return null;
		}
	}
}
