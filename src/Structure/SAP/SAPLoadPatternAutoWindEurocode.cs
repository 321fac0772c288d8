/*
 * Adds a wind pattern through the base class, then sends its Eurocode 1 auto wind data. If the
 * pattern add fails, false is returned and the wind data is not sent.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Auto wind load pattern to Eurocode 1 (EN 1991-1-4).
    /// </summary>
    public class SAPLoadPatternAutoWindEurocode : SAPLoadPattern
    {
        /// <summary>
        /// These values are sent to the program as they are, so area elements go as 1 and rigid
        /// diaphragms as 2.
        /// </summary>
        public enum SourceWindExposure { ExposureFromAreaElements = 1, ExposureFromRigidDiaphragms = 2 }
        public enum TerrainType { Zero, I, II, III, IV }
        internal SourceWindExposure ExposureFrom = SourceWindExposure.ExposureFromAreaElements;
        internal TerrainType Terrain = TerrainType.II;
        internal double DirAngle, Cpw = 0.8, Cpl = 0.5, TopZ = double.NaN, BottomZ = double.NaN, WindSpeed, Orography = 1, k1 = 1, CsCd = 1, Rho = 1.25;
        internal bool UserExposure;

        public SAPLoadPatternAutoWindEurocode(int id, string name) : base(id, name, LOADTYPE.WIND, 0) { }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            if (!base.ApplyToModel(model, scale))
                return false;
            // Heights are user given only when neither TopZ nor BottomZ is NaN. Otherwise the flag
            // is off and 0 is sent for both.
            bool userZ = !double.IsNaN(TopZ) && !double.IsNaN(BottomZ);
            // Terrain goes as its zero-based position, so II is sent as 2. Heights are multiplied
            // by scale. The call succeeds when it returns 0.
            return model.LoadPatterns.AutoWind.SetEurocode12005_1(Name, (int)ExposureFrom, DirAngle, Cpw, Cpl, userZ, userZ ? TopZ * scale : 0, userZ ? BottomZ * scale : 0, WindSpeed, (int)Terrain, Orography, k1, CsCd, Rho, UserExposure) == 0;
        }
    }
}
