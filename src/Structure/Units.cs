// Callers outside ZenviNia.Structure name the unit class without a using of that namespace.
global using Units = ZenviNia.Structure.Units;
using System;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Units of loads. Every name has its own value, so a selector filled from the names gives
    /// back the unit by its position; names for the same unit share its factor. A factor is the
    /// number of that unit in one SI unit (N, Pa, N/m), so dividing a value by it gives SI.
    /// </summary>
    public class Units
    {
        public enum Force { NotSet, N, kN, lb, kip, ton, NEWTON, newton, KN, Kilonewton, LB, POUND, pound, KIP, inch, NONE, NOT_DEFINED, undefined, unitless }
        public enum Stress { NotSet, kN_m2, N_mm2, Pa, psf, ksi, NOT_DEFINED, NewtonPerSquareMeter, kilonewtonpersquaremetre, newtonpersquaremetrepascal }
        public enum ForcePerLength { NotSet, kN_m, N_mm, klf, kip_in, ton_ft, NOT_DEFINED, KiloNewtonPerMeter, NewtonPerMeter, PoundForcePerFoot, NoUnits }
        public enum Area { SquareMeter }
        public enum Moment { NM }
        public enum Mass { kg }

        private const double LbF = 4.4482216152605, TonF = 9806.65, Foot = 0.3048, Inch = 0.0254;

        public static double getForceUnitFactor(Force f)
        {
            switch (f)
            {
                case Force.kN: case Force.KN: case Force.Kilonewton: return 1e-3;
                case Force.lb: case Force.LB: case Force.POUND: case Force.pound: case Force.inch: return 1 / LbF;
                case Force.kip: case Force.KIP: return 1 / (1000 * LbF);
                case Force.ton: return 1 / TonF;
                default: return 1;
            }
        }
        public static double GetPressureUnitFactor(Stress s)
        {
            switch (s)
            {
                case Stress.kN_m2: case Stress.kilonewtonpersquaremetre: return 1e-3;
                case Stress.N_mm2: return 1e-6;
                case Stress.psf: return Foot * Foot / LbF;
                case Stress.ksi: return Inch * Inch / (1000 * LbF);
                default: return 1;
            }
        }
        /// <summary>
        /// Line loads go the other way: the callers keep them in kN/m (= N/mm) and multiply a value
        /// by this factor, the number of kN/m in one of that unit.
        /// </summary>
        public static double getForcePerLengthUnitFactor(ForcePerLength f)
        {
            switch (f)
            {
                case ForcePerLength.NewtonPerMeter: return 1e-3;
                case ForcePerLength.klf: return LbF / Foot;
                case ForcePerLength.kip_in: return LbF / Inch;
                case ForcePerLength.ton_ft: return TonF / Foot / 1000;
                case ForcePerLength.PoundForcePerFoot: return LbF / Foot / 1000;
                default: return 1;
            }
        }
        /// <summary>
        /// Length units per metre for a length unit as the analysis program writes it (m, cm, mm,
        /// in, ft); 1 for any other text.
        /// </summary>
        public static double getXformUnitToSI(string unit)
        {
            switch (unit.Trim().ToLowerInvariant())
            {
                case "cm": return 100;
                case "mm": return 1000;
                case "in": case "inch": return 1 / Inch;
                case "ft": case "feet": return 1 / Foot;
                default: return 1;
            }
        }
    }
}
