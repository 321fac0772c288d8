/*
 * Wraps vehicle data from a moving load pattern as Grasshopper goo. Casting always fails, the
 * value is always valid, Write saves nothing, and Read reports failure.
 */
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_PatternVehicleLoad : GH_Goo<SAPLoadPatternMoving.MovingLoadVehicleData>
    {
        /// <summary>
        /// Starts from a newly constructed vehicle-data instance so that Value is never null by
        /// default.
        /// </summary>
        public GH_PatternVehicleLoad() : base(new SAPLoadPatternMoving.MovingLoadVehicleData()) { }
        public GH_PatternVehicleLoad(SAPLoadPatternMoving.MovingLoadVehicleData s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; it passes the source's Value to the base.
        /// </summary>
        public GH_PatternVehicleLoad(GH_PatternVehicleLoad a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Display text is taken from the wrapped data's ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_PatternVehicleLoad(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPPatternVehicleLoad"; } }
        public override string TypeName { get { return "SAPPatternVehicleLoad"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
