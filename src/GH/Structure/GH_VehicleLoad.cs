/*
 * Wraps a SAPVehicleLoad as Grasshopper goo. It cannot be cast, is always valid, writes nothing,
 * and reports failure on read.
 */
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_VehicleLoad : GH_Goo<SAPVehicleLoad>
    {
        /// <summary>
        /// Default wraps a newly constructed load so that Value is never null.
        /// </summary>
        public GH_VehicleLoad() : base(new SAPVehicleLoad()) { }
        public GH_VehicleLoad(SAPVehicleLoad s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; it passes the source's Value on.
        /// </summary>
        public GH_VehicleLoad(GH_VehicleLoad a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Display text comes from the wrapped load's ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_VehicleLoad(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPVehicleLoad"; } }
        public override string TypeName { get { return "SAPVehicleLoad"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
