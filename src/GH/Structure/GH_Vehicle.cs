/*
 * Wraps a SAPVehicle as Grasshopper goo. It casts to nothing and always counts as valid. Write
 * stores nothing, while Read reports failure.
 */
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.SAP;
using GH_IO.Serialization;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
    public class GH_Vehicle : GH_Goo<SAPVehicle>
    {
        /// <summary>
        /// Default wraps a newly constructed vehicle so that Value starts out non-null.
        /// </summary>
        public GH_Vehicle() : base(new SAPVehicle()) { }
        public GH_Vehicle(SAPVehicle s) : base(s) { }
        /// <summary>
        /// Copy constructor used by Duplicate; the copy takes the source's Value.
        /// </summary>
        public GH_Vehicle(GH_Vehicle a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        /// <summary>
        /// Display text comes from the vehicle's ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_Vehicle(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAPVehicle"; } }
        public override string TypeName { get { return "SAPVehicle"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
