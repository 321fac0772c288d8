/*
 * Builds a construction line's geometry from its node IDs. CentLine looks up each ID in the
 * model's node table, skips null entries and makes a polyline curve in drawing units. draw() adds
 * that curve to the Rhino document under the line's name, first deleting the curve it added
 * before, which it tracks in Guid.
 */
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Construction line of the model through the nodes mNodeIds.
    /// </summary>
    public class StructLine : StructObj, IStructLine
    {
        internal int[] mNodeIds;

        public StructLine() { }
        public StructLine(int id, string name, int[] nodes) : base(id, name)
        {
            mNodeIds = nodes;
        }

        /// <summary>
        /// Polyline through the nodes, in drawing units.
        /// </summary>
        public Curve CentLine
        {
            get
            {
                if (mNodeIds == null || m_Model == null)
                    return null;
                Polyline pl = new Polyline();
                foreach (int id in mNodeIds)
                {
                    StructNode n = m_Model.AnalysisData.mSapNodes[id];
                    if (n != null)
                        pl.Add(n.m_Location);
                }
                // Fewer than two found nodes cannot form a curve, so null is returned and draw
                // then reports false.
                if (pl.Count < 2)
                    return null;
                PolylineCurve c = new PolylineCurve(pl);
                c.Transform(GGRhino.GGRhino.mXformToCAD);
                return c;
            }
        }

        /// <summary>
        /// Draws the line, named after it, replacing the one drawn before.
        /// </summary>
        internal bool draw(RhinoDoc doc)
        {
            Curve c = CentLine;
            if (doc == null || c == null)
                return false;
            // Deleting first keeps a single document curve per line however often it is redrawn.
            if (Guid != System.Guid.Empty)
                doc.Objects.Delete(Guid, true);
            ObjectAttributes attr = doc.CreateDefaultAttributes();
            attr.Name = m_Name;
            Guid = doc.Objects.AddCurve(c, attr);
            return true;
        }

        public override string ToString()
        {
            return "Line " + mId.ToString() + " " + m_Name + (mNodeIds == null ? "" : " nodes=" + string.Join(",", mNodeIds));
        }
    }
}
