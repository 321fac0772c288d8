/*
 * Reads shell stresses from SAP2000 for one case or combination. Each returned point becomes a
 * location, the largest and smallest principal stress and their directions. Locations come from
 * the analysis nodes named in the results and are moved into the CAD frame. Directions are built
 * from each shell's orientation plane.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using SAP2000v1;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.Results
{
    /// <summary>
    /// Query of the principal stresses at the nodes of area elements, on the face the options
    /// choose, with the principal directions in each element's plane.
    /// </summary>
    public class ResultsExtract2dPrincipalStress : ResultsExtract
    {
        internal Results2DOption Options = new Results2DOption();

        public ResultsExtract2dPrincipalStress(List<int> elements, int resultcase, Results2DOption opt, bool combo, StructureAnalysisModel mb) : base(elements, resultcase, combo, mb)
        {
            Options = opt ?? new Results2DOption();
        }
        internal ResultSet2dElementsPrincipalStress ExtractPrincipalStresses(cSapModel model, string forceUnits, string lengthUnits)
        {
            string combo = "";
            GetResultCombo(model, ref combo);
            // The unit is stress as force over length squared, so "kN" and "m" give "kN/m2".
            ResultSet2dElementsPrincipalStress r = new ResultSet2dElementsPrincipalStress(mElements, combo, "Principal Stress", forceUnits + "/" + lengthUnits + "2");
            foreach (int id in mElements)
            {
                SAPArea a = mSAP == null ? null : mSAP.AnalysisData.Shells[id];
                if (a == null)
                    continue;
                int n = 0;
                string[] obj = new string[0], elm = new string[0], pe = new string[0], lc = new string[0], st = new string[0];
                double[] sn = new double[0], s11 = new double[0], s22 = new double[0], s12 = new double[0], smax = new double[0], smin = new double[0], ang = new double[0], svm = new double[0];
                double[] b11 = new double[0], b22 = new double[0], b12 = new double[0], bmax = new double[0], bmin = new double[0], bang = new double[0], bvm = new double[0];
                double[] s13 = new double[0], s23 = new double[0], smaxv = new double[0], angv = new double[0];
                // A shell that is not in the model, or whose read returns non-zero, is skipped and
                // adds no rows.
                if (model.Results.AreaStressShell(a.m_Name, eItemTypeElm.ObjectElm, ref n, ref obj, ref elm, ref pe, ref lc, ref st, ref sn, ref s11, ref s22, ref s12, ref smax, ref smin, ref ang, ref svm,
                    ref b11, ref b22, ref b12, ref bmax, ref bmin, ref bang, ref bvm, ref s13, ref s23, ref smaxv, ref angv) != 0)
                    continue;
                Plane pl = a.OrientationPlane();
                // The directions turn about the normal of the element's plane.
                Vector3d z = pl.ZAxis;
                bool top = Options.mGlobal;
                for (int i = 0; i < n; i++)
                {
                    // mSAP is only reached here after a shell was found through it. A point whose
                    // node is not found falls back to the plane's origin.
                    StructNode node = mSAP.AnalysisData.mSapNodes.getByName(pe[i]);
                    Point3d p = node == null ? pl.Origin : node.m_Location;
                    p.Transform(GGRhino.GGRhino.mXformToCAD);
                    // Each row adds one entry to all five lists, so index i refers to the same
                    // point in each of them.
                    r.mLocations.Add(p);
                    // The global flag picks the top-face values and angle, and otherwise the
                    // bottom-face ones. mSI then turns both stresses into absolute values.
                    double max = top ? smax[i] : bmax[i], min = top ? smin[i] : bmin[i];
                    r.mStressMax.Add(Options.mSI ? System.Math.Abs(max) : max);
                    r.mStressMin.Add(Options.mSI ? System.Math.Abs(min) : min);
                    Vector3d d = pl.XAxis;
                    // The angle arrives in degrees and is measured from the plane's X axis, so 30
                    // becomes about 0.524 radians. The minimum direction lies a further quarter
                    // turn round.
                    d.Rotate((top ? ang[i] : bang[i]) * System.Math.PI / 180.0, z);
                    r.mDirMax.Add(d);
                    Vector3d e = d;
                    e.Rotate(System.Math.PI / 2, z);
                    r.mDirMin.Add(e);
                }
            }
            return r;
        }
    }
}
