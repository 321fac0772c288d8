/*
 * Adds a wind pattern through the base class, then sends its NBCC auto wind data through the call
 * that matches the stored version. If the pattern add fails, false is returned and no wind data is
 * sent. All three version calls take the same argument list.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto wind load pattern to NBCC.
    /// </summary>
    public class SAPLoadPatternAutoWindNBCC : SAPLoadPattern
    {
        public enum Version { NBCC2005, NBCC2010, NBCC2015 }
        public enum Case { A, B, C, D, All }
        /// <summary>
        /// C shares the value of Open, so both are sent as 2.
        /// </summary>
        public enum TerrainType { Rough, Open, C = Open }
        internal Version mVersion;
        internal bool ExposureFromAreaElements = true, UserExposure = false;
        internal double DirAngle, Cpw = 0.8, Cpl = 0.5, TopZ = double.NaN, BottomZ = double.NaN, q, GustFactor = 2, TopographicFactor = 1, ImportanceFactor = 1, e1, e2, CeWindward = 1, CeLeeward = 1;
        internal Case NBCCCase = Case.A;
        internal TerrainType Terrain = TerrainType.Open;

        public SAPLoadPatternAutoWindNBCC(int id, string name, Version version) : base(id, name, LOADTYPE.WIND, 0)
        {
            mVersion = version;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Heights count as user given only when both are numbers. A NaN in either turns the
            // flag off and sends 0 for both.
            bool userZ = !double.IsNaN(TopZ) && !double.IsNaN(BottomZ);
            // Exposure from area elements is sent as 1 and from rigid diaphragms as 2.
            int exposure = ExposureFromAreaElements ? 1 : 2;
            // Heights are multiplied by scale, so TopZ 40 with scale 1000 gives 40000.
            double top = userZ ? TopZ * scale : 0, bottom = userZ ? BottomZ * scale : 0;
            if (mVersion == Version.NBCC2015)
                return model.LoadPatterns.AutoWind.SetNBCC2015(Name, exposure, DirAngle, Cpw, Cpl, (int)NBCCCase + 1, e1, e2, userZ, top, bottom, q, GustFactor, TopographicFactor, ImportanceFactor, UserExposure, (int)Terrain + 1, CeWindward, CeLeeward) == 0;
            if (mVersion == Version.NBCC2010)
                return model.LoadPatterns.AutoWind.SetNBCC2010(Name, exposure, DirAngle, Cpw, Cpl, (int)NBCCCase + 1, e1, e2, userZ, top, bottom, q, GustFactor, TopographicFactor, ImportanceFactor, UserExposure, (int)Terrain + 1, CeWindward, CeLeeward) == 0;
            // Any version other than NBCC2015 and NBCC2010, which here is NBCC2005, reaches this
            // call. A return of 0 gives true.
            return model.LoadPatterns.AutoWind.SetNBCC2005(Name, exposure, DirAngle, Cpw, Cpl, (int)NBCCCase + 1, e1, e2, userZ, top, bottom, q, GustFactor, TopographicFactor, ImportanceFactor, UserExposure, (int)Terrain + 1, CeWindward, CeLeeward) == 0;
        }
    }
}
