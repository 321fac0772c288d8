using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// User defined wind load pattern: a wind pattern with a load on each diaphragm, written
    /// through the wind tables.
    /// </summary>
    public class SAPLoadPatternAutoWindUser : SAPLoadPattern
    {
        internal List<SAPAutoWindUserLoad> Loads = new List<SAPAutoWindUserLoad>();

        public SAPLoadPatternAutoWindUser(int id, string name, List<SAPAutoWindUserLoad> loads) : base(id, name, LOADTYPE.WIND, 0)
        {
            Loads.AddRange(loads);
        }
        /// <summary>
        /// Adds the pattern, then one definition row per diaphragm load: forces by the unit factor,
        /// moments also by the length scale, coordinates by the length scale.
        /// </summary>
        internal void BakeWind(WindDefinitionBaker baker, double scale, double unit)
        {
            ApplyToModel(baker.mModel, scale);
            foreach (SAPAutoWindUserLoad l in Loads)
            {
                TableRecord r = baker.AddRecord();
                r["name"] = Name;
                r["diaphragm"] = l.Diaphragm;
                r["fx"] = (l.Fx * unit).ToString(ggBasic.ni);
                r["fy"] = (l.Fy * unit).ToString(ggBasic.ni);
                r["mz"] = (l.Mz * unit * scale).ToString(ggBasic.ni);
                r["x"] = (l.X * scale).ToString(ggBasic.ni);
                r["y"] = (l.Y * scale).ToString(ggBasic.ni);
            }
        }
        public override string ToString()
        {
            return "WIND (" + Name + ") " + Loads.Count.ToString();
        }
    }
}
