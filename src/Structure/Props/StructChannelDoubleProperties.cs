/*
 * Describes two identical channels set back to back with a gap between their webs, and feeds that
 * shape to SAP2000, to the cross-section geometry and to IFC. The geometry reuses the
 * single-channel outline from the base getCurve: one copy is mirrored across the world ZX plane
 * and the two are pushed apart by Spacing. The IFC export builds the same pair from one placed U
 * profile, its mirror and a composite of both. The text forms show depth, width and the two
 * thicknesses only.
 */
using System.Collections.Generic;
using ZenviNia.Ifc;

namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// This class manages a SAP2000 double channel frame section.
    /// </summary>
    public class StructChannelDoubleProperties : StructChannelProperties
    {
        /// <summary>
        /// Clear gap between the two channels. Zero leaves the mirrored pair at the positions
        /// produced by the mb/2 shift alone.
        /// </summary>
        internal double Spacing;

        internal override string ToShortString()
        {
            // Joins StringTable fragments with h, b, tf and tw, in that order, each formatted with
            // ggBasic.ni. ToString lists the same values with tw before tf.
            return StringTable.sgk(18267) + h.ToString(ggBasic.ni) + StringTable.sgk(18294) + b.ToString(ggBasic.ni) + StringTable.sgk(18308) + tf.ToString(ggBasic.ni) + StringTable.sgk(17934) + tw.ToString(ggBasic.ni);
        }

        /// <summary>
        /// Passes depth, width, flange thickness, web thickness and spacing, scaled by
        /// opt.ScaleFactor, to SetDblChannel. Success is reported only when the call returns zero,
        /// and the radii are not sent.
        /// </summary>
        internal override bool CreateSapSection(SAP2000v1.cSapModel model, string name, string notes, int color, string GUID, string modifiers, StructureAnalysisModel.BakeOptions opt, StructureAnalysisModel.BakeFactory factory)
        {
            double scale = opt.ScaleFactor;
            return model.PropFrame.SetDblChannel(name, notes, h * scale, b * scale, tf * scale, tw * scale, Spacing * scale, color, GUID, modifiers) == 0;
        }
        /// <summary>
        /// Always returns false; no update path into an existing SAP2000 section exists for this
        /// type.
        /// </summary>
        internal override bool UpdateSapSection(SAP2000v1.cSapModel model, string name, string concreteMat, string steelMat, string rebarMat, int color, double cover, double topBarSize, double botBarSize, double numBars) { return false; }

        /// <summary>
        /// Initializes an instance of StructChannelDoubleProperties.
        /// </summary>
        public StructChannelDoubleProperties() { }

        /// <summary>
        /// Initializes an instance of StructChannelDoubleProperties.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="depth">Depth.</param>
        /// <param name="width">Width.</param>
        /// <param name="webThick">Web thickness.</param>
        /// <param name="flangeThick">Flange thickness.</param>
        /// <param name="rootRadius">Root radius.</param>
        /// <param name="toeRadius">Toe radius.</param>
        /// <param name="spacing">Web spacing.</param>
        public StructChannelDoubleProperties(string name, double depth, double width, double webThick, double flangeThick, double rootRadius, double toeRadius, double spacing) : base(name, depth, width, webThick, flangeThick, rootRadius, toeRadius)
        {
            Spacing = spacing;
        }

        /// <summary>
        /// Initializes an instance of StructChannelDoubleProperties.
        /// </summary>
        /// <param name="p">StructChannelDoubleProperties to be duplicated.</param>
        public StructChannelDoubleProperties(StructChannelDoubleProperties p) : base(p)
        {
            Spacing = p.Spacing;
        }

        /// <summary>
        /// Initializes an instance of StructChannelDoubleProperties.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="dims">Dimensions (depth, width, web thickness, flange thickness, root radius, toe radius, and web spacing).</param>
        public StructChannelDoubleProperties(string name, double[] dims)
        {
            // Reads the array by position and sets the fields directly, so dims needs at least
            // seven entries or an IndexOutOfRangeException is thrown.
            mName = name;
            mh = dims[0];
            mb = dims[1];
            mtw = dims[2];
            mtf = dims[3];
            mRootRadius = dims[4];
            mToeRadius = dims[5];
            Spacing = dims[6];
        }

        /// <summary>
        /// Extrapolates (or interpolates) a 2D section.
        /// </summary>
        /// <param name="sect2">Two dimensional section.</param>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties extrapSect2d(StructBaseProperties sect2, double scale)
        {
            // The cast throws InvalidCastException for any other section type. Only depth and
            // width are interpolated, and thicknesses, radii and spacing come from this section;
            // depth 300 against 400 at scale 0.5 gives 350.
            StructChannelDoubleProperties ch = (StructChannelDoubleProperties)sect2;
            double h2 = mh + (ch.mh - mh) * scale;
            double b2 = mb + (ch.mb - mb) * scale;
            return new StructChannelDoubleProperties("", h2, b2, this.tw, this.tf, mRootRadius, mToeRadius, Spacing);
        }

        /// <summary>
        /// Extrapolates (or interpolates) a 2D section.
        /// </summary>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties extrapSect2d(double scale)
        {
            // Only depth and width are multiplied; thicknesses, radii and spacing are copied, so
            // depth 300 at scale 2 gives 600 with the same wall and gap.
            return new StructChannelDoubleProperties("", mh * scale, mb * scale, this.tw, this.tf, mRootRadius, mToeRadius, Spacing);
        }

        /// <summary>
        /// Provides a scaled (shrunk or enlarged) copy of this section.
        /// </summary>
        /// <param name="scale">Scale factor.</param>
        public override StructBaseProperties scale(double scale)
        {
            // Every dimension, spacing and both radii included, is multiplied here, unlike the
            // single-argument extrapSect2d.
            return new StructChannelDoubleProperties("", mh * scale, mb * scale, tw * scale, tf * scale, mRootRadius * scale, mToeRadius * scale, Spacing * scale);
        }

        protected override void genGeomXSectWorker(bool forceSecCentroid, double tol)
        {
            // The filleted single channel is moved +mb/2 along Y, and its duplicate is mirrored
            // across the world ZX plane, which flips Y, so the two copies lie symmetric about Y =
            // 0.
            Rhino.Geometry.Curve left = getCurve(true);
            left.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, mb / 2, 0)));
            Rhino.Geometry.Curve right = left.DuplicateCurve();
            right.Transform(Rhino.Geometry.Transform.Mirror(Rhino.Geometry.Plane.WorldZX));
            // Mirroring happens before this shift, so the two copies move in opposite directions
            // by Spacing/2 each and the gap between them grows by Spacing in total.
            if (Spacing != 0)
            {
                left.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, Spacing / 2, 0)));
                right.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, -Spacing / 2, 0)));
            }
            List<Rhino.Geometry.Curve> polylinesIn = new List<Rhino.Geometry.Curve>(new Rhino.Geometry.Curve[] { left, right });
            // The same construction is repeated with the sharp-cornered outline, because
            // calcXSectFromCurve needs matching filleted and sharp pairs in separate lists.
            left = getCurve(false);
            left.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, mb / 2, 0)));
            right = left.DuplicateCurve();
            right.Transform(Rhino.Geometry.Transform.Mirror(Rhino.Geometry.Plane.WorldZX));
            if (Spacing != 0)
            {
                left.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, Spacing / 2, 0)));
                right.Transform(Rhino.Geometry.Transform.Translation(new Rhino.Geometry.Vector3d(0, -Spacing / 2, 0)));
            }
            List<Rhino.Geometry.Curve> polylinesOut = new List<Rhino.Geometry.Curve>(new Rhino.Geometry.Curve[] { left, right });
            mGeom = calcXSectFromCurve(polylinesIn, polylinesOut, forceSecCentroid, tol);
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string that represents the current object.</returns>
        public override string ToString()
        {
            // A catalogue section is shown by its name alone; any other section is shown by its
            // dimensions.
            if (mIsCatalogue)
                return mName;
            return StringTable.sgk(17985) + mh.ToString(ggBasic.ni) + StringTable.sgk(18019) + mb.ToString(ggBasic.ni) + StringTable.sgk(18019) + tw.ToString(ggBasic.ni) + StringTable.sgk(18019) + tf.ToString(ggBasic.ni);
        }
        
        internal override ZenviNia.Ifc.IfcProfileDef CreateIfcProfileDef(DatabaseIfc d, string profileName, double scale, List<int> entities)
        {
            // Puts the channel's origin half the spacing plus half the width away from the centre;
            // width 100 and spacing 20 at scale 1 give an X offset of 60.
            IfcCartesianPoint local = new IfcCartesianPoint(d, (Spacing + mb) / 2 * scale, 0);
            // localPoss refers to the same list as entities, so the StepIds are recorded in
            // creation order: point, placement, U profile, mirror, composite.
            List<int> localPoss = entities;
            localPoss.Add(local.StepId);

            IfcAxis2Placement2D place = new IfcAxis2Placement2D(local);
            localPoss.Add(place.StepId);

            IfcUShapeProfileDef us = new IfcUShapeProfileDef(d, StringTable.sgk(18017), mh * scale, mb * scale, tw * scale, tf * scale);
            us.FilletRadius = mRootRadius * scale;
            us.EdgeRadius = mToeRadius * scale;
            us.Position = place;
            entities.Add(us.StepId);
            
            // The mirrored profile supplies the second channel on the opposite side of the axis,
            // so only one U profile carries the placement and the radii.
            IfcMirroredProfileDef mirror = new IfcMirroredProfileDef(us, StringTable.sgk(18038));
            entities.Add(mirror.StepId);

            // The composite of the U profile and its mirror is the profile returned to the caller,
            // and it is the only one that carries profileName.
            IfcCompositeProfileDef prof = new IfcCompositeProfileDef(profileName, us, mirror);
            entities.Add(prof.StepId);
            return prof;
        }
    }
}
