/*
 * Describes frame profiles: it stores their dimensions or properties, traces sharp and drawn
 * outlines, and computes area, centroid and second moments from the sharp polylines. It places the
 * drawn outline on a reference point for faces and profile curves, and writes the section to the
 * analysis program or to an IFC profile. Subclasses override getCurve or genGeomXSectWorker for
 * their shape, Dims for their dimension list and CreateSapSection for the program call.
 * ToShortString, Parse and Create share one text form, the type name followed by Dims in
 * constructor order; scale and extrapSect2d also rebuild sections through Create.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Rhino.Geometry;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    // Base of the profile shapes a frame section is made of; on its own it is a general section
    // known only by its properties. Outlines lie in the YZ plane (Y across, Z up), and
    // dimensions are kept in model units.
    public class StructBaseProperties
    {
        internal string mName = "";
        internal bool mIsCatalogue = false;
        internal double mh, mb;
        /// <summary>
        /// Iyy is built from Z² (about the Y axis) and Izz from Y². calcXSectFromCurve overwrites
        /// A, Iyy and Izz for shapes with an outline, while It, Asy and Asz are set only by the
        /// property constructor.
        /// </summary>
        internal double A, Asy, Asz, It, Iyy, Izz;
        /// <summary>
        /// Drawn outlines stay null until genGeomXSectWorker runs; Transform and placedGeometry
        /// build them on first use.
        /// </summary>
        internal Curve[] mGeom = null;
        /// <summary>
        /// Centroid of the sharp outline; it is reset to the origin when geometry is generated with
        /// forceSecCentroid.
        /// </summary>
        internal Point3d mCentroid = Point3d.Origin;

        public double h { get { return mh; } set { mh = value; } }
        public double b { get { return mb; } set { mb = value; } }

        public StructBaseProperties() { }
        public StructBaseProperties(string name, double area, double iyy, double izz, double torsion, double shearAreaZ, double shearAreaY)
        {
            mName = name;
            A = area;
            Iyy = iyy;
            Izz = izz;
            It = torsion;
            Asz = shearAreaZ;
            Asy = shearAreaY;
        }

        // A general section: areas scale with the square of the length factor, inertias with its
        // fourth power; moduli and radii of gyration follow from them.
        internal virtual bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            // Example: with ScaleFactor 2, A = 10, Iyy = 5 and mh = 4, the code gives a = 40, i33
            // = 80 and t3 = 8. From these, s33 = 80 / 4 = 20 and r33 = √(80 / 40) ≈ 1.41. Iyy maps
            // to the 3 axis and Izz to the 2 axis.
            double s = opt.ScaleFactor, s2 = s * s, s4 = s2 * s2, a = A * s2, i33 = Iyy * s4, i22 = Izz * s4, t3 = mh * s, t2 = mb * s;
            // A zero depth or width gives a modulus of 0 instead of a division by zero. A zero
            // area does the same for the radii.
            double s33 = t3 > 0 ? i33 / (t3 / 2) : 0, s22 = t2 > 0 ? i22 / (t2 / 2) : 0;
            double r33 = a > 0 ? Math.Sqrt(i33 / a) : 0, r22 = a > 0 ? Math.Sqrt(i22 / a) : 0;
            return model.PropFrame.SetGeneral(name, notes, t3, t2, a, Asz * s2, Asy * s2, It * s4, i22, i33, s22, s33, s22, s33, r22, r33, color, GUID, modifiers) == 0;
        }
        /// <summary>
        /// Only shapes that override this can update a section; the base reports false for every
        /// call.
        /// </summary>
        internal virtual bool UpdateSapSection(SAP2000v1.cSapModel model, string name, string concreteMat, string steelMat, string rebarMat, int color, double cover, double topBarSize, double botBarSize, double numBars) { return false; }

        // CreateSapSection's parameters are named otherwise than they are used: "notes" takes the
        // material, "GUID" the notes and "modifiers" the GUID, in the order the program takes them.
        internal bool Import(SAP2000v1.cSapModel model, string name, string material, int color, string notes, string guid, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            return CreateSapSection(model, name, material, color, notes, guid, opt, factory);
        }
        /// <summary>
        /// Both entry points end in the same virtual CreateSapSection, so the shape's override
        /// decides which program call is made.
        /// </summary>
        internal bool CreateBakeableSAPSection(SAP2000v1.cSapModel model, string name, string material, int color, string notes, string guid, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            return Import(model, name, material, color, notes, guid, opt, factory);
        }

        /// <summary>
        /// Shapes with an outline return it. The base, and any shape that does not override this,
        /// return null, which stops genGeomXSectWorker from making geometry.
        /// </summary>
        protected virtual Curve getCurve(bool fillets) { return null; }
        // The outline without fillets about the profile's own origin; null when the profile has none.
        internal Curve SharpOutline() { return getCurve(false); }
        // A closed outline through the (y, z) pairs given, in the section plane.
        protected static Curve poly(params double[] yz)
        {
            Polyline pl = new Polyline();
            // Values are read in pairs, and an odd trailing value is ignored. Points are written
            // with X = 0, so the polyline lies in the section plane.
            for (int i = 0; i + 1 < yz.Length; i += 2)
                pl.Add(new Point3d(0, yz[i], yz[i + 1]));
            // Repeating the first point closes the polyline, so calcXSectFromCurve's last edge
            // returns to the start.
            pl.Add(pl[0]);
            return new PolylineCurve(pl);
        }
        // A circle of radius r about the origin; the sharp form is a 64-sided polygon used for the
        // section properties. A reversed ring is a hole.
        protected static Curve ring(double r, bool fillets, bool reverse)
        {
            if (fillets)
                return new ArcCurve(new Circle(Plane.WorldYZ, r));
            // 64 points stored as (y, z) pairs make 128 values.
            double[] yz = new double[128];
            // A step of π/32 over 64 steps goes once round 2π. A negative step traces the other
            // way, so the ring's signed area is subtracted from the outer ring's in
            // calcXSectFromCurve.
            double step = (reverse ? -Math.PI : Math.PI) / 32;
            for (int i = 0; i < 64; i++) { yz[2 * i] = r * Math.Cos(i * step); yz[2 * i + 1] = r * Math.Sin(i * step); }
            return poly(yz);
        }
        /// <summary>
        /// The base lists its properties in the order its property constructor takes them, so
        /// Create can rebuild it from Dims.
        /// </summary>
        internal virtual double[] Dims { get { return new double[] { A, Iyy, Izz, It, Asz, Asy }; } }

        public virtual StructBaseProperties scale(double scale) { return extrapSect2d(scale); }
        /// <summary>
        /// The exact base type scales areas by s² and inertias by s⁴. A subclass has every Dims
        /// entry multiplied by s and is rebuilt through Create by type name; for example, a circle
        /// of diameter 100 scaled by 2 becomes diameter 200 with the same name. Create returns null
        /// for a type name it does not list.
        /// </summary>
        public virtual StructBaseProperties extrapSect2d(double scale)
        {
            if (GetType() == typeof(StructBaseProperties))
            {
                double s2 = scale * scale, s4 = s2 * s2;
                return new StructBaseProperties(mName, A * s2, Iyy * s4, Izz * s4, It * s4, Asz * s2, Asy * s2);
            }
            return Create(GetType().Name, mName, Dims.Select(x => x * scale).ToArray());
        }
        public virtual StructBaseProperties extrapSect2d(StructBaseProperties sect2, double scale)
        {
            double[] d1 = Dims, d2 = sect2.Dims;
            // Interpolates entry by entry between this section (scale 0) and sect2 (scale 1); for
            // example, mh 300 against 500 at 0.5 gives 400. Entries past the end of sect2's Dims
            // are kept unchanged. The result takes this section's type and has no name.
            return Create(GetType().Name, "", d1.Select((x, i) => i < d2.Length ? x + (d2[i] - x) * scale : x).ToArray());
        }

        protected virtual void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // The filleted outline is drawn and the sharp one is measured. The base has neither,
            // so it returns with mGeom still null.
            Curve c = getCurve(true), s = getCurve(false);
            if (c == null || s == null) return;
            mGeom = calcXSectFromCurve(new List<Curve> { c }, new List<Curve> { s }, forceSecCentroid, tol);
        }
        /// <summary>
        /// Rebuilds the geometry even when mGeom already exists.
        /// </summary>
        internal void genGeomXSect(bool forceSecCentroid, double tol) { genGeomXSectWorker(forceSecCentroid, tol); }
        // Area, centroid and second moments come from the sharp outlines (polylines); the
        // filleted outlines are what is drawn. With forceSecCentroid the drawn curves are moved
        // so the centroid sits on the origin.
        protected Curve[] calcXSectFromCurve(List<Curve> polylinesIn, List<Curve> polylinesOut, bool forceSecCentroid, double tol)
        {
            double a = 0, sy = 0, sz = 0, iy = 0, iz = 0;
            foreach (Curve c in polylinesOut)
            {
                Polyline pl;
                // Curves that are not polylines, such as the arc circles from ring, are skipped,
                // so only the sharp outlines count.
                if (c == null || !c.TryGetPolyline(out pl)) continue;
                for (int i = 0; i + 1 < pl.Count; i++)
                {
                    // Green's theorem per edge: cr is twice the signed area of the triangle the
                    // edge forms with the origin, and it yields area, first moments and second
                    // moments about the origin. Example: the square (0,0), (1,0), (1,1), (0,1)
                    // gives a = 1, sy = sz = 0.5 and iy = iz = 1/3.
                    double y0 = pl[i].Y, z0 = pl[i].Z, y1 = pl[i + 1].Y, z1 = pl[i + 1].Z, cr = y0 * z1 - y1 * z0;
                    a += cr / 2;
                    sy += (y0 + y1) * cr / 6;
                    sz += (z0 + z1) * cr / 6;
                    iy += (z0 * z0 + z0 * z1 + z1 * z1) * cr / 12;
                    iz += (y0 * y0 + y0 * y1 + y1 * y1) * cr / 12;
                }
            }
            // Every outline is drawn in the same turning sense, so the signed sums share one sign.
            if (a < 0) { a = -a; sy = -sy; sz = -sz; iy = -iy; iz = -iz; }
            // The drawn curves are duplicated, so moving them never moves the caller's curves.
            Curve[] ret = polylinesIn.Where(x => x != null).Select(x => x.DuplicateCurve()).ToArray();
            // An area at or below tol² (0.0001 for tol 0.01) leaves A, Iyy, Izz and the centroid
            // as they were, so an empty outline gives no properties.
            if (a > tol * tol)
            {
                mCentroid = new Point3d(0, sy / a, sz / a);
                A = a;
                // Parallel-axis step from the origin to the centroid: the unit square above gives
                // Iyy = 1/3 − 1·0.5² = 1/12.
                Iyy = iy - a * mCentroid.Z * mCentroid.Z;
                Izz = iz - a * mCentroid.Y * mCentroid.Y;
                if (forceSecCentroid)
                {
                    Transform t = Rhino.Geometry.Transform.Translation(Point3d.Origin - mCentroid);
                    foreach (Curve c in ret) c.Transform(t);
                    mCentroid = Point3d.Origin;
                }
            }
            return ret;
        }
        internal void Transform(Transform xform)
        {
            // Builds centroid-centred geometry at a fine tolerance when none exists. A profile
            // without an outline leaves nothing to move.
            if (mGeom == null) genGeomXSectWorker(true, 1e-6);
            if (mGeom == null) return;
            foreach (Curve c in mGeom) c.Transform(xform);
            // The centroid moves with the curves, so placedGeometry's default case still lines up
            // with them.
            mCentroid.Transform(xform);
        }
        // The copy of the outline moved so that the requested reference point lies on the origin.
        private List<Curve> placedGeometry(double tol, IfcCardinalPointReference cardinal, bool fillets)
        {
            if (mGeom == null) genGeomXSectWorker(true, tol);
            if (mGeom == null) return null;
            // The drawn outlines are the filleted ones made with the geometry.
            List<Curve> curves = mGeom.Select(x => x.DuplicateCurve()).ToList();
            BoundingBox bb = BoundingBox.Empty;
            foreach (Curve c in curves) bb.Union(c.GetBoundingBox(true));
            // The bounding-box midpoint is used as is for MID and supplies the unchanged
            // coordinate for the edge cases. Example: with Y from −50 to 50 and Z from −150 to
            // 150, BOTLEFT picks (−50, −150) and the curves move by (0, 50, 150).
            double y = (bb.Min.Y + bb.Max.Y) / 2, z = (bb.Min.Z + bb.Max.Z) / 2;
            switch (cardinal)
            {
                case IfcCardinalPointReference.BOTLEFT: y = bb.Min.Y; z = bb.Min.Z; break;
                case IfcCardinalPointReference.BOTMID: z = bb.Min.Z; break;
                case IfcCardinalPointReference.BOTRIGHT: y = bb.Max.Y; z = bb.Min.Z; break;
                case IfcCardinalPointReference.MIDLEFT: y = bb.Min.Y; break;
                case IfcCardinalPointReference.MIDRIGHT: y = bb.Max.Y; break;
                case IfcCardinalPointReference.TOPLEFT: y = bb.Min.Y; z = bb.Max.Z; break;
                case IfcCardinalPointReference.TOPMID: z = bb.Max.Z; break;
                case IfcCardinalPointReference.TOPRIGHT: y = bb.Max.Y; z = bb.Max.Z; break;
                case IfcCardinalPointReference.MID: break;
                // Any other reference, including the default, uses the centroid.
                default: y = mCentroid.Y; z = mCentroid.Z; break;
            }
            Transform t = Rhino.Geometry.Transform.Translation(new Vector3d(0, -y, -z));
            foreach (Curve c in curves) c.Transform(t);
            return curves;
        }
        public Brep Face(double tol, IfcCardinalPointReference cardinal, bool fillets)
        {
            List<Curve> curves = placedGeometry(tol, cardinal, fillets);
            if (curves == null) return null;
            // CreatePlanarBreps may return several faces; when it does, they are merged into one
            // Brep.
            Brep[] breps = Brep.CreatePlanarBreps(curves, tol);
            if (breps == null || breps.Length == 0) return null;
            return breps.Length == 1 ? breps[0] : Brep.MergeBreps(breps, tol);
        }
        public Curve Profile(double tol, IfcCardinalPointReference cardinal, bool fillets)
        {
            List<Curve> curves = placedGeometry(tol, cardinal, fillets);
            if (curves == null || curves.Count == 0) return null;
            Curve[] joined = Curve.JoinCurves(curves, tol);
            // Only the first joined curve is returned, so of a tube's two rings just one comes
            // back.
            return joined.Length > 0 ? joined[0] : curves[0];
        }

        internal virtual IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities) { return null; }
        public IfcProfileDef GetIFC(DatabaseIfc d, double scale)
        {
            // The list of created entity ids is discarded here. The base CreateIfcProfileDef
            // returns null, so a shape that does not override it gives no profile.
            return CreateIfcProfileDef(d, mName, scale, new List<int>());
        }

        internal virtual string ToShortString()
        {
            // Example: a CHS of diameter 100 and wall 10 gives "StructCHSProperties 100 10". The
            // invariant culture keeps '.' as the decimal point, so Parse can also treat commas as
            // separators.
            return GetType().Name + " " + string.Join(" ", Dims.Select(x => x.ToString(CultureInfo.InvariantCulture)));
        }
        public override string ToString()
        {
            // A catalogue section prints its name instead. Parse then returns null unless that
            // name has the type-name-and-numbers form.
            return mIsCatalogue ? mName : ToShortString();
        }

        // Reads the text written by the default ToString: the class name and then the dimensions.
        public static StructBaseProperties Parse(string str)
        {
            if (string.IsNullOrWhiteSpace(str)) return null;
            // Spaces, commas and semicolons all separate tokens. Any token after the first that is
            // not a number makes the result null.
            string[] parts = str.Split(new char[] { ' ', ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<double> dims = new List<double>();
            for (int i = 1; i < parts.Length; i++)
            {
                double v;
                if (!double.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return null;
                dims.Add(v);
            }
            // Example: "StructCircProperties 100" becomes a circle of diameter 100 with an empty
            // name.
            return Create(parts[0], "", dims.ToArray());
        }
        internal static StructBaseProperties Create(string type, string name, double[] d)
        {
            try
            {
                // Matching on nameof keeps the cases tied to the class names that ToShortString
                // writes. Too few dimensions throw IndexOutOfRangeException, which is caught
                // below, and an unknown name falls through; both give null. Extra dimensions are
                // ignored.
                switch (type)
                {
                    case nameof(StructBaseProperties): return new StructBaseProperties(name, d[0], d[1], d[2], d[3], d[4], d[5]);
                    case nameof(StructRectProperties): return new StructRectProperties(name, d[0], d[1]);
                    case nameof(StructCircProperties): return new StructCircProperties(name, d[0]);
                    case nameof(StructCHSProperties): return new StructCHSProperties(name, d[0], d[1]);
                    case nameof(StructRHSProperties): return new StructRHSProperties(name, d[0], d[1], d[2], d[3]);
                    case nameof(StructIProperties): return new StructIProperties(name, d[0], d[1], d[2], d[3], d[4]);
                    case nameof(StructTapIProperties): return new StructTapIProperties(name, d[0], d[1], d[2], d[3], d[4], d[5], d[6]);
                    case nameof(StructTapTeeProperties): return new StructTapTeeProperties(name, d[0], d[1], d[2], d[3], d[4]);
                    case nameof(StructChannelProperties): return new StructChannelProperties(name, d[0], d[1], d[2], d[3], d[4], d[5]);
                    case nameof(StructAngleProperties): return new StructAngleProperties(name, d[0], d[1], d[2], d[3]);
                    case nameof(StructAngleDoubleProperties): return new StructAngleDoubleProperties(name, d[0], d[1], d[2], d[3], d[4]);
                    case nameof(StructZProperties): return new StructZProperties(name, d[0], d[1], d[2], d[3], d[4], d[5]);
                    case nameof(StructColdZProperties): return new StructColdZProperties(name, d[0], d[1], d[2], d[3], d[4], d[5]);
                }
            }
            catch (IndexOutOfRangeException) { }
            return null;
        }
    }
}
