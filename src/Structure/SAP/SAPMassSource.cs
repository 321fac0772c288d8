/*
 * Holds one mass source (whether mass comes from elements, from added masses and from load
 * patterns, and whether it is the default) and writes it to the analysis model in one call. The
 * constructor pairs each pattern with its factor by index. AddToModel flattens those pairs into
 * two parallel arrays and reports a failure by message and a false return.
 */
using System.Collections.Generic;
using System.Linq;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Mass source: mass from elements, from added masses and from load patterns with factors.
    /// </summary>
    public class SAPMassSource : StructObj
    {
        internal bool FromElements = true, FromMasses = true, FromLoads = false, IsDefault = false;
        internal List<PatternAndFactor> Loads = new List<PatternAndFactor>();

        public SAPMassSource() { }
        public SAPMassSource(string name, bool fromElements, bool fromMasses, bool fromLoads, bool isDefault, List<SAPLoadPattern> patterns, List<double> factors)
        {
            Name = name;
            FromElements = fromElements;
            FromMasses = fromMasses;
            FromLoads = fromLoads;
            IsDefault = isDefault;
            // A pattern with no factor at its index gets factor 1: three patterns with factors
            // {0.5} give 0.5, 1, 1. Extra factors are ignored.
            if (patterns != null)
                for (int i = 0; i < patterns.Count; i++)
                    Loads.Add(new PatternAndFactor(patterns[i], factors != null && i < factors.Count ? factors[i] : 1));
        }
        internal bool AddToModel(cSapModel model)
        {
            // A pair with no pattern is sent with an empty name, so names and factors stay aligned
            // by index.
            string[] pats = Loads.Select(x => x.mPattern == null ? "" : x.mPattern.Name).ToArray();
            double[] sf = Loads.Select(x => x.mFactor).ToArray();
            int ret = model.SourceMass.SetMassSource(Name, FromElements, FromMasses, FromLoads, IsDefault, pats.Length, ref pats, ref sf);
            if (ret != 0)
                ggBasic.printMessage("Failed to add mass source " + Name);
            return ret == 0;
        }
        public override string ToString()
        {
            return "MASS (" + Name + ")";
        }
    }
}
