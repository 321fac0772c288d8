using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Non-prismatic (tapered) frame section: segments from a start to an end section, with
    /// their lengths, relative or absolute, and how EI33 and EI22 vary along each.
    /// </summary>
    public class SapSectNonPrismatic : SAPSect
    {
        // One name per value: the picker shows the names and takes a value as its row.
        public enum Variation { Uniform = 0, Parabolic = 1, Cubic = 2 }
        internal List<SAPSect> mStart = new List<SAPSect>(), mEnd = new List<SAPSect>();
        internal List<double> mLengths = new List<double>();
        internal List<bool> mRelative = new List<bool>();
        internal List<Variation> mEI33 = new List<Variation>(), mEI22 = new List<Variation>();

        public SapSectNonPrismatic(int id, string name, StructMaterial material, List<SAPSect> start, List<SAPSect> end, List<double> lengths, List<bool> relative, List<Variation> ei33, List<Variation> ei22, Props.StructPropSec.Parameters parameters = null)
            : base(id, name, material, parameters)
        {
            mStart.AddRange(start); mEnd.AddRange(end); mLengths.AddRange(lengths); mRelative.AddRange(relative);
            mEI33.AddRange(ei33); mEI22.AddRange(ei22);
        }
        /// <summary>
        /// Relative lengths go as they are, absolute ones scaled to model units.
        /// </summary>
        internal override bool ImportToSap2000(cSapModel sap, StructureAnalysisModel.BakeOptions options, StructureAnalysisModel.BakeFactory factory)
        {
            int n = new[] { mStart.Count, mEnd.Count, mLengths.Count, mRelative.Count, mEI33.Count, mEI22.Count }.Min();
            string[] s = mStart.Take(n).Select(x => x.Name).ToArray(), e = mEnd.Take(n).Select(x => x.Name).ToArray();
            double[] l = Enumerable.Range(0, n).Select(i => mLengths[i] * (mRelative[i] ? 1 : options.ScaleFactor)).ToArray();
            int[] t = mRelative.Take(n).Select(x => x ? 1 : 2).ToArray();
            int[] e33 = mEI33.Take(n).Select(x => (int)x + 1).ToArray(), e22 = mEI22.Take(n).Select(x => (int)x + 1).ToArray();
            int ret = sap.PropFrame.SetNonPrismatic(Name, n, ref s, ref e, ref l, ref t, ref e33, ref e22, replaceColour.IsEmpty ? -1 : ggBasic.ToRGB(replaceColour), Notes, Guid == System.Guid.Empty ? "" : Guid.ToString());
            if (ret == 0)
                ApplyAnalysisProperties(sap, options.ScaleFactor, options.UnitFactor);
            return ret == 0;
        }
    }
}
