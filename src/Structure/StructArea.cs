/*
 * Turns an area's node IDs into Rhino geometry. outline() looks each ID up in the model's node
 * table and closes the polyline, and face() makes a planar Brep from it, offset and moved to
 * drawing units. draw() adds that face, and drawSolid() joins top, bottom and side faces set half
 * the thickness either side of the plane. Each drawing method deletes its earlier document object
 * before adding a new one.
 */
using System;
using System.Collections.Generic;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Planar area of the model bounded by the nodes mNodeIds, with a thickness used when it is
    /// extruded.
    /// </summary>
    public class StructArea : StructObj, IStructArea
    {
        internal int[] mNodeIds;
        internal double mThickness;
        /// <summary>
        /// Document id of the solid added by drawSolid, kept apart from Guid, which tracks the flat
        /// face added by draw.
        /// </summary>
        internal Guid mExtrusion = Guid.Empty;

        public StructArea() { }
        public StructArea(int id, string name, int[] nodes, double thickness) : base(id, name)
        {
            mNodeIds = nodes;
            mThickness = thickness;
        }

        private Polyline outline()
        {
            Polyline pl = new Polyline();
            // Without node IDs or an owning model the outline stays empty, and face and drawSolid
            // then give up.
            if (mNodeIds != null && m_Model != null)
                foreach (int id in mNodeIds)
                {
                    StructNode n = m_Model.AnalysisData.mSapNodes[id];
                    // Null entries in the node table are skipped, so the outline can have fewer
                    // corners than mNodeIds.
                    if (n != null)
                        pl.Add(n.m_Location);
                }
            // Closes the loop only with three or more corners: three nodes give four points, while
            // two stay at two, below the four that face and drawSolid require.
            if (pl.Count > 2)
                pl.Add(pl[0]);
            return pl;
        }
        /// <summary>
        /// The planar face, in drawing units.
        /// </summary>
        public Brep Face { get { return face(Vector3d.Zero); } }

        private Brep face(Vector3d offset)
        {
            Polyline pl = outline();
            if (pl.Count < 4)
                return null;
            PolylineCurve c = new PolylineCurve(pl);
            // The offset is applied in model units, before the transform to drawing units.
            c.Translate(offset);
            c.Transform(GGRhino.GGRhino.mXformToCAD);
            Brep[] b = Brep.CreatePlanarBreps(c, 1e-6);
            return b == null || b.Length == 0 ? null : b[0];
        }

        /// <summary>
        /// Draws the area as a planar surface, replacing the one drawn before.
        /// </summary>
        internal bool draw(RhinoDoc doc)
        {
            Brep b = face(Vector3d.Zero);
            if (doc == null || b == null)
                return false;
            if (Guid != Guid.Empty)
                doc.Objects.Delete(Guid, true);
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            Guid = doc.Objects.AddBrep(b, attr);
            return true;
        }

        /// <summary>
        /// Draws the area thickened about its plane by mThickness. Returns the area's id.
        /// </summary>
        internal int drawSolid(RhinoDoc doc)
        {
            Polyline pl = outline();
            if (doc == null || pl.Count < 4 || mThickness <= 0)
                return mId;
            // Normal of the outline by Newell's method.
            Vector3d n = Vector3d.Zero;
            // Sums the cross products of consecutive corner positions over the closed loop. A
            // collinear outline sums to the zero vector, Unitize then fails, and nothing is drawn.
            for (int i = 0; i < pl.Count - 1; i++)
                n += Vector3d.CrossProduct(pl[i] - Point3d.Origin, pl[i + 1] - Point3d.Origin);
            if (!n.Unitize())
                return mId;
            // Half the thickness along the normal, e.g. thickness 0.2 puts the faces 0.1 above and
            // below the plane.
            Vector3d h = n * (mThickness / 2);
            List<Brep> faces = new List<Brep>();
            Brep top = face(h), bottom = face(-h);
            if (top != null) faces.Add(top);
            if (bottom != null) faces.Add(bottom);
            // One rectangular side per outline edge, built in model units and then transformed
            // like the faces.
            for (int i = 0; i < pl.Count - 1; i++)
            {
                PolylineCurve side = new PolylineCurve(new Point3d[] { pl[i] - h, pl[i + 1] - h, pl[i + 1] + h, pl[i] + h, pl[i] - h });
                side.Transform(GGRhino.GGRhino.mXformToCAD);
                faces.AddRange(Brep.CreatePlanarBreps(side, 1e-6));
            }
            // Only the first joined Brep is added. drawSolid returns mId whether or not anything
            // was drawn.
            Brep[] solid = Brep.JoinBreps(faces, 1e-6);
            if (solid == null || solid.Length == 0)
                return mId;
            if (mExtrusion != Guid.Empty)
                doc.Objects.Delete(mExtrusion, true);
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            mExtrusion = doc.Objects.AddBrep(solid[0], attr);
            return mId;
        }

        public override string ToString()
        {
            return "Area " + mId.ToString() + " " + m_Name + (mNodeIds == null ? "" : " nodes=" + string.Join(",", mNodeIds)) + " t=" + mThickness.ToString(ggBasic.ni);
        }
    }
}
