using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Moving load pattern: transition times and the vehicles that travel along their paths. It
    /// is written through the moving load pattern tables.
    /// </summary>
    public class SAPLoadPatternMoving : SAPLoadPattern
    {
        /// <summary>
        /// One vehicle on one path: start position and time, direction, speed and scale factors.
        /// </summary>
        public class MovingLoadVehicleData
        {
            internal SAPVehicle Vehicle;
            internal SAPMovingLoadPath Lane;
            internal double Centroid, TransSpatialInitial, Speed;
            internal int Direction = 1;
            internal bool UseLoadPatternPath = true;
            public double mVertSF = 1, mLongitSF = 0, mTransvSF = 0, mCentrifSF = 0;

            public MovingLoadVehicleData() { }
            public MovingLoadVehicleData(SAPVehicle vehicle, SAPMovingLoadPath lane, double startDistance, double startTime, bool forward, double speed, double verticalSF)
            {
                Vehicle = vehicle;
                Lane = lane;
                Centroid = startDistance;
                TransSpatialInitial = startTime;
                Direction = forward ? 1 : -1;
                Speed = speed;
                mVertSF = verticalSF;
            }
            public override string ToString()
            {
                return "Vehicle " + (Vehicle == null ? "" : Vehicle.Name) + " on " + (Lane == null ? "" : Lane.Name);
            }
        }
        internal double TransPattern, TransLong;
        internal List<MovingLoadVehicleData> VehicleData = new List<MovingLoadVehicleData>();

        public SAPLoadPatternMoving(int id, string name, double transPattern, double transLong, IEnumerable<MovingLoadVehicleData> vehicleData) : base(id, name, LOADTYPE.OTHER, 0)
        {
            TransPattern = transPattern;
            TransLong = transLong;
            VehicleData = vehicleData.ToList();
        }
        public override string ToString()
        {
            return "MLP (" + Name + ") " + VehicleData.Count.ToString();
        }
    }
}
