/*
 * Moving-load data for the analysis model: a path made of frame segments with discretization
 * settings, and a vehicle made of a list of loads. Segment values are fixed by the constructor
 * through private setters. SAPVehicleLoad marks an unset value with double.MinValue, so its
 * ToString prints only the values that were given.
 */
using System.Collections.Generic;
using Rhino.Geometry;
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    public class SAPMovingLoadPathSegment
    {
        private int mFrameId;
		private double mOffset;
		internal int FrameId
		{
			get
			{
				return this.mFrameId;
			}
			private set
			{
				this.mFrameId = value;
			}
		}
		internal double Offset
		{
			get
			{
				return this.mOffset;
			}
			private set
			{
				this.mOffset = value;
			}
		}

        public SAPMovingLoadPathSegment(int frameId, double offset)
        {
			this.FrameId = frameId;
			this.Offset = offset;        
        }
    }

    public class SAPMovingLoadPath : StructObj
    {
        /// <summary>
        /// Defaults kept by the id-and-name constructor; the other constructor replaces all three.
        /// </summary>
        internal double MaxDiscretizationLength = 3.0;
		internal bool SpecifyDiscretization = true;
		internal double DiscretizationFactor = 10.0;
		internal List<SAPMovingLoadPathSegment> Segments = new List<SAPMovingLoadPathSegment>();

        /// <summary>
        /// Appends the given segments to the list; a null sequence makes AddRange throw
        /// ArgumentNullException.
        /// </summary>
        public SAPMovingLoadPath (string name, IEnumerable<SAPMovingLoadPathSegment> segments, double maxDiscretizationLength, bool specifyDiscretization, double discretizationFactor)
        {
            m_Name = name;
            this.Segments.AddRange(segments);
            this.MaxDiscretizationLength = maxDiscretizationLength;
			this.SpecifyDiscretization = specifyDiscretization;
            this.DiscretizationFactor = discretizationFactor;
                
        }
        internal SAPMovingLoadPath(int id, string name) : base(id, name) { }
    }

    public class SAPVehicle : StructObj
    {
        private bool mStayInLane = false;
        public bool StayInLane
        {
            get
            {
                return this.mStayInLane;
            }
            set
            {
                this.mStayInLane = value;
            }
        }

        /// <summary>
        /// The list is created with the object and cannot be replaced from outside; the constructor
        /// appends to it.
        /// </summary>
        public List<SAPVehicleLoad> Loads { get { return this.mLoads; } private set { mLoads = value; } }
        private List<SAPVehicleLoad> mLoads = new List<SAPVehicleLoad>();

        public SAPVehicle() : base() { }

        public SAPVehicle(string name, bool stayInLane, IEnumerable<SAPVehicleLoad> loads)
        {
            this.Name = name;
            this.StayInLane = stayInLane;
            this.Loads.AddRange(loads);            
        }
        /// <summary>
        /// The loads are appended, joined with "; ", only when StayInLane is false.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + (StayInLane ? "" : string.Join("; ", Loads));
        }
    }

    public class SAPVehicleLoad
    {
        /// <summary>
        /// Numbered 0 to 3 in this order.
        /// </summary>
        public enum LoadType
        {
            FixedLength = 0,
            Leading = 1,
            Trailing = 2,
            VariableLength = 3
        }

        private SAPVehicleLoad.LoadType mVehicleLoadType;
        public SAPVehicleLoad.LoadType VehicleLoadType
        {
            get
            {
                return this.mVehicleLoadType;
            }
            set
            {
                this.mVehicleLoadType = value;
            }
        }
        public double LoadUniform { get { return this.mLoadUniform; } set { this.mLoadUniform = value; } }
        /// <summary>
        /// double.MinValue means the value is unset; the same holds for the three values below.
        /// </summary>
        private double mLoadUniform = double.MinValue;

        public double LoadAxle { get { return this.mLoadAxle; } set { this.mLoadAxle = value; } }
        private double mLoadAxle = double.MinValue;

        public double MinDistance { get { return this.mMinDistance; } set { this.mMinDistance = value; } }
        private double mMinDistance = double.MinValue;

        public double MaxDistance { get { return this.mMaxDistance; } set { this.mMaxDistance = value; } }
        private double mMaxDistance = double.MinValue;

        public SAPVehicleLoad() : base() { }
        public SAPVehicleLoad(SAPVehicleLoad.LoadType type)
        {
            VehicleLoadType = type;
        }
        /// <summary>
        /// Each value is printed with ggBasic.niDOT only when it is above double.MinValue, e.g. a
        /// Leading load with only LoadAxle 100 gives "Leading LoadAxle=100".
        /// </summary>
        public override string ToString()
        {
            return VehicleLoadType.ToString() + (LoadUniform > double.MinValue ? " LoadUniform=" + LoadUniform.ToString(ggBasic.niDOT) : "")
                + (LoadAxle > double.MinValue ? " LoadAxle=" + LoadAxle.ToString(ggBasic.niDOT) : "")
                + (MinDistance > double.MinValue ? " MinDist=" + MinDistance.ToString(ggBasic.niDOT) : "")
                + (MaxDistance > double.MinValue ? " MaxDist=" + MaxDistance.ToString(ggBasic.niDOT) : "");
        }
    }
}
