using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure.Results
{
    // Query of the global base reaction of a case or combination, taken about the point the
    // analysis program reports. Of several rows (steps, envelopes) the first is kept.
    public class ResultsExtractGlobalReaction : ResultsExtract
    {
        public ResultsExtractGlobalReaction(int resultcase, bool combo, StructureAnalysisModel mb) : base(new List<int>(), resultcase, combo, mb) { }
        internal override object GetPlaceholderResult(cSapModel model, string unit, string loadcase)
        {
            string combo = "";
            GetResultCombo(model, ref combo);
            ResultBaseReaction r = new ResultBaseReaction { mCase = combo };
            int n = 0;
            string[] lc = new string[0], st = new string[0];
            double[] sn = new double[0], fx = new double[0], fy = new double[0], fz = new double[0], mx = new double[0], my = new double[0], mz = new double[0];
            double gx = 0, gy = 0, gz = 0;
            if (model.Results.BaseReact(ref n, ref lc, ref st, ref sn, ref fx, ref fy, ref fz, ref mx, ref my, ref mz, ref gx, ref gy, ref gz) != 0 || n < 1)
                return r;
            r.RX = fx[0]; r.RY = fy[0]; r.RZ = fz[0];
            r.MX = mx[0]; r.MY = my[0]; r.MZ = mz[0];
            r.Centre = new Rhino.Geometry.Point3d(gx, gy, gz);
            return r;
        }
    }
}
