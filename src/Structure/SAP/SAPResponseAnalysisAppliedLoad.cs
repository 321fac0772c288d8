/*
 * Holds the data shared by response analysis applied loads: direction, load type, function,
 * coordinate system, pattern, scale, time and angle values. Three constructors chain, each adding
 * fields to the one before it. Two static helpers convert between DIRECTION and the F11 to M33
 * notation in both directions.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPResponseAnalysisAppliedLoad
    {
        public enum DIRECTION : int
        {
            /// <summary>
            /// The response spectrum case multiplies its scale factor by its multiplier only for
            /// U1, U2 and U3.
            /// </summary>
            U1 = 0, U2 = 1, U3 = 2,
            R1 = 3, R2 = 4, R3 = 5
        }
        public enum SAPAPPLIEDLOADTYPE : int
        {
            Load = 0, Accel = 1, Link = 2, LOAD = Load, ACCEL = Accel, LINK = Link
        }

        /// <summary>
        /// Defaults are an empty function and pattern, the GLOBAL coordinate system, a scale, time
        /// scale and arrival time of 1, a phase angle and angle of 0, direction U1, and load type
        /// Accel.
        /// </summary>
        public string mFunction = "", mCoordsytem = "GLOBAL", mLoadPattern = "";
        public double mScaleFactor = 1, mTimeScaleFactor = 1, mArrivalTime = 1, mPhaseAngle, mAngle;
        public DIRECTION mDirection;
        public SAPAPPLIEDLOADTYPE mLoadType = SAPAPPLIEDLOADTYPE.Accel;

        public SAPResponseAnalysisAppliedLoad() { }
        public SAPResponseAnalysisAppliedLoad(string functionId, double scalefactor, double angle, DIRECTION direction)
        {
            mFunction = functionId; mScaleFactor = scalefactor; mAngle = angle; mDirection = direction;
        }
        public SAPResponseAnalysisAppliedLoad(string functionId, SAPAPPLIEDLOADTYPE type, double scalefactor, string loadpattern, DIRECTION direction, double phaseangle, double angle) : this(functionId, scalefactor, angle, direction)
        {
            mLoadType = type; mLoadPattern = loadpattern; mPhaseAngle = phaseangle;
        }
        /// <summary>
        /// This overload passes a phase angle of 0 to the overload above, then adds the time scale
        /// factor and arrival time.
        /// </summary>
        public SAPResponseAnalysisAppliedLoad(string functionId, SAPAPPLIEDLOADTYPE type, double scalefactor, string loadpattern, DIRECTION direction, double timeFactor, double timeArrival, double angle) : this(functionId, type, scalefactor, loadpattern, direction, 0, angle)
        {
            mTimeScaleFactor = timeFactor; mArrivalTime = timeArrival;
        }

        /// <summary>
        /// U1 to U3 map to F11 to F33, and R1 to R3 map to M11 to M33. A value outside the enum
        /// falls back to its ToString, so (DIRECTION)7 gives "7".
        /// </summary>
        public static string SwitchAxisNotation(DIRECTION direction)
        {
            string resp = direction.ToString();
            switch (direction)
            {
                case DIRECTION.R1:
                    resp = "M11";
                    break;
                case DIRECTION.R2:
                    resp = "M22";
                    break;
                case DIRECTION.R3:
                    resp = "M33";
                    break;
                case DIRECTION.U1:
                    resp = "F11";
                    break;
                case DIRECTION.U2:
                    resp = "F22";
                    break;
                case DIRECTION.U3:
                    resp = "F33";
                    break;
            }
            return resp;
        }
        /// <summary>
        /// Reverses SwitchAxisNotation. Matching is exact and case-sensitive, so "M22" gives R2,
        /// but "m22", null or any other string gives U1.
        /// </summary>
        public static DIRECTION ReadAxisNotation(string direction)
        {
            DIRECTION resp = DIRECTION.U1;
            if (direction == "F11") resp = DIRECTION.U1;
            else if (direction == "F22") resp = DIRECTION.U2;
            else if (direction == "F33") resp = DIRECTION.U3;
            else if (direction == "M11") resp = DIRECTION.R1;
            else if (direction == "M22") resp = DIRECTION.R2;
            else if (direction == "M33") resp = DIRECTION.R3;
            return resp;
        }
    }
}
