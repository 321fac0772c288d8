/*
 * Describes a cold-formed lipped C section and turns its dimensions into three outputs: a SAP2000
 * frame section, a cross-section outline in the YZ plane, and an IFC C-shape profile. Depth,
 * width, lip girth, wall thickness and root radius are kept on the base channel fields plus Girth,
 * and every output multiplies them by the same caller-supplied scale. getCurve builds a filleted
 * outline and a sharp-cornered outline, and genGeomXSectWorker hands both to calcXSectFromCurve to
 * fill mGeom. The extrapolation and scaling methods return new unnamed instances and leave this
 * one unchanged.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Rhino.Geometry;
using Rhino;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// This class manages a SAP2000 Cold Formed "C" frame section.
    /// </summary>
    public class StructCProperties : StructChannelProperties
    {
        /// <summary>
        /// Lip length measured from the outer face of the flange, so it includes the flange
        /// thickness; getCurve places the lip tip at halfDepth - Girth.
        /// </summary>
        internal double Girth;
        /// <summary>
        /// Sends depth, width, wall thickness, root radius and girth, each multiplied by
        /// opt.ScaleFactor, to SetColdC, and reports success only when that call returns zero;
        /// material, concrete and factory arguments play no part here.
        /// </summary>
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            return model.PropFrame.SetColdC(name, notes, h * scale, b * scale, tw * scale, mRootRadius * scale, Girth * scale, color, GUID, modifiers) == 0;
        }
        /// <summary>
        /// Always returns false, for any input, because this section type has no update path into
        /// an existing SAP2000 section.
        /// </summary>
        internal override bool UpdateSapSection(SAP2000v1.cSapModel model, string name, string concreteMat, string steelMat, string rebarMat, int color, double cover, double topBarSize, double botBarSize, double numBars) { return false; }

        /// <summary>
        /// Initializes an instance of StructCProperties.
        /// </summary>
        /// <param name="p">StructCProperties to be duplicated.</param>
        public StructCProperties(StructCProperties p) : base(p)
        {            
            // The base copy constructor copies the shared channel dimensions, and Girth and the
            // root radius are then copied here as well.
            Girth = p.Girth;
            mRootRadius = p.mRootRadius;
        }

        /// <summary>
        /// Initializes an instance of StructCProperties.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="depth">Depth.</param>
        /// <param name="width">Width.</param>
        /// <param name="girth">Girth.</param>
        /// <param name="thick">Thickness.</param>
        /// <param name="rootRadius">Root radius.</param>
        public StructCProperties(string name, double depth, double width, double girth, double thick, double rootRadius) : base(name, depth, width, thick, thick)
        {
            // The base receives the single wall thickness as both web and flange thickness, so the
            // C outline uses one uniform wall, mtw.
            mh = depth;
            mb = width;
            Girth = girth;
            // A NaN root radius leaves mRootRadius at whatever value the base constructor gave it,
            // so callers can pass NaN to mean that no radius is given.
            if (!double.IsNaN(rootRadius))
                mRootRadius = rootRadius;
        }

        /// <summary>
        /// Extrapolates (or interpolates) a 2D section.
        /// </summary>
        /// <param name="sect2">Two dimensional section.</param>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties extrapSect2d(StructBaseProperties sect2, double scale)
        {
            // The cast throws InvalidCastException when sect2 is not a C section. Only depth and
            // width move toward the other section, and girth, thickness and root radius are taken
            // from this one; for width 50 against 70 at scale 0.5, b2 is 60.
            StructCProperties c1 = (StructCProperties)sect2;
            // Depth and width run linearly from this section (scale 0) to the other one (scale 1);
            // depth 200 against 100 at scale 1.5 gives 50.
            double scale1 = c1.mh - mh;
            double h2 = mh + scale1 * scale;
            double scale2 = c1.mb - mb;
            double b2 = mb + scale2 * scale;
            return new StructCProperties("", h2, b2, Girth, mtw, mRootRadius);
        }

        /// <summary>
        /// Extrapolates (or interpolates) a 2D section.
        /// </summary>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties extrapSect2d(double scale)
        {
            // Depth, width, girth and thickness are multiplied by scale while the root radius is
            // passed through as it is; scale 2 on depth 100 gives 200.
            return new StructCProperties("", mh * scale, mb * scale, Girth * scale, mtw * scale, mRootRadius);
        }

        /// <summary>
        /// Provides a scaled (shrunk or enlarged) copy of this section.
        /// </summary>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties scale(double scale)
        {
            // Produces the same result as the single-argument extrapSect2d, so the two stay
            // interchangeable for C sections.
            return new StructCProperties("", mh * scale, mb * scale, Girth * scale, mtw * scale, mRootRadius);
        }

        /// <summary>
        /// Draws the closed section outline in the YZ plane at X = 0, centred on the origin, with
        /// the open side of the C toward +Y and the web at Y = -halfWidth.
        /// </summary>
        protected override Curve getCurve(bool fillets)
        {
            double girth = Girth;
            double thickness = mtw;
            // A lip shorter than the wall cannot be drawn as a separate leg, so the plain channel
            // outline from the base is used instead; girth 1 with thickness 2 takes this path.
            if (girth < thickness)
                return base.getCurve(fillets);

            // Worked example: depth 200, width 80, girth 20 and thickness 2 give halfWidth 40,
            // halfDepth 100, lipZ 80, innerY 38 and innerZ 98, so each lip spans Y 38 to 40 and Z
            // 80 to 100.
            double halfWidth = mb / 2, halfDepth = mh / 2, lipZ = halfDepth - Girth, innerY = halfWidth - mtw, innerZ = halfDepth - mtw;
            Curve curve;
            if (mRootRadius > 0 && fillets)
            {
                // Outer corners take the root radius plus the wall thickness, so inner and outer
                // arcs stay concentric. Each three-point arc passes through a middle point pulled
                // in from the corner by radius times factor, with factor taken from aa.ajr as it
                // stands.
                double outerRadius = mRootRadius + mtw, factor = 1 - aa.ajr;
                double outerMidY = halfWidth - outerRadius * factor, outerMidZ = halfDepth - outerRadius * factor;
                double innerMidY = innerY - mRootRadius * factor, innerMidZ = innerZ - mRootRadius * factor;
                double outerEndY = halfWidth - outerRadius, outerEndZ = halfDepth - outerRadius;
                double innerEndY = innerY - mRootRadius, innerEndZ = innerZ - mRootRadius;
                PolyCurve polyCurve = new PolyCurve();
                // The path runs clockwise from the lower end of the outer web: up the web, across
                // the top flange, down the top lip and back along its inside, then around the
                // inner face and out through the bottom lip.
                Point3d p = new Point3d(0, -halfWidth, -outerEndZ), p2 = new Point3d(0, -halfWidth, outerEndZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, -outerEndY, halfDepth);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, -outerMidY, outerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, outerEndY, halfDepth);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, halfWidth, outerEndZ);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, outerMidY, outerMidZ), p2)));
                p = p2;
                // The lip tips are square, because only the four web-to-flange corners get arcs on
                // both the outer and the inner face.
                p2 = new Point3d(0, halfWidth, lipZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                // This segment crosses the lip's wall thickness, from the outer face at halfWidth
                // to the inner face at innerY.
                p2 = new Point3d(0, innerY, lipZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, innerY, innerEndZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, innerEndY, innerZ);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, innerMidY, innerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, -innerEndY, innerZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, -innerY, innerEndZ);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, -innerMidY, innerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, -innerY, -innerEndZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, -innerEndY, -innerZ);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, -innerMidY, -innerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, innerEndY, -innerZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, innerY, -innerEndZ);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, innerMidY, -innerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, innerY, -lipZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, halfWidth, -lipZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, halfWidth, -outerEndZ);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                p2 = new Point3d(0, outerEndY, -halfDepth);
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, outerMidY, -outerMidZ), p2)));
                p = p2;
                p2 = new Point3d(0, -outerEndY, -halfDepth);
                polyCurve.Append(new LineCurve(p, p2));
                p = p2;
                // The last arc ends at the first point of the first segment, so the PolyCurve
                // closes on itself without a separate closing segment.
                polyCurve.Append(new ArcCurve(new Arc(p, new Point3d(0, -outerMidY, -outerMidZ), new Point3d(0, -halfWidth, -outerEndZ))));
                curve = polyCurve;
            }
            else
            {
                // Without fillets, the same walk uses the corner points themselves, giving 12
                // segments.
                Polyline pl = new Polyline();
                pl.Add(new Point3d(0, -halfWidth, -halfDepth));
                pl.Add(new Point3d(0, -halfWidth, halfDepth));
                pl.Add(new Point3d(0, halfWidth, halfDepth));
                pl.Add(new Point3d(0, halfWidth, lipZ));
                pl.Add(new Point3d(0, innerY, lipZ));
                pl.Add(new Point3d(0, innerY, innerZ));
                pl.Add(new Point3d(0, -innerY, innerZ));
                pl.Add(new Point3d(0, -innerY, -innerZ));
                pl.Add(new Point3d(0, innerY, -innerZ));
                pl.Add(new Point3d(0, innerY, -lipZ));
                pl.Add(new Point3d(0, halfWidth, -lipZ));
                pl.Add(new Point3d(0, halfWidth, -halfDepth));
                // Repeating the first vertex as the last one makes the PolylineCurve closed.
                pl.Add(new Point3d(0, -halfWidth, -halfDepth));
                curve = new PolylineCurve(pl);
            }
            return curve;
        }

        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // The filleted outline goes in the first list and the sharp-cornered outline in the
            // second, and calcXSectFromCurve receives them in that order.
            List<Rhino.Geometry.Curve> polylinesIn = new List<Rhino.Geometry.Curve>(new Rhino.Geometry.Curve[] { getCurve(true) });
            List<Rhino.Geometry.Curve> polylinesOut = new List<Rhino.Geometry.Curve>(new Rhino.Geometry.Curve[] { getCurve(false) });
            mGeom = calcXSectFromCurve(polylinesIn, polylinesOut, forceSecCentroid, tol);
        }

        /// <summary>
        /// The IFC profile takes depth, width, wall thickness and girth, all scaled. Its StepId is
        /// appended to the caller's entities list so that the caller can collect every entity it
        /// has written.
        /// </summary>
        internal override ZenviNia.Ifc.IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            IfcCShapeProfileDef c = new IfcCShapeProfileDef(d, profileName, mh * scale, mb * scale, mtw * scale, Girth * scale);
            c.InternalFilletRadius = mRootRadius * scale;
            entities.Add(c.StepId);
            return c;
        }
    }
}
