/*
 * Wraps a SAPMassSource as Grasshopper goo, starting from a new SAPMassSource when built without
 * arguments. Conversions to other types always fail, IsValid is true whatever Value holds, and
 * display text comes from Value.ToString, which needs a non-null Value.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_MassSource : GH_Goo<SAPMassSource>
    {
        public GH_MassSource() : base(new SAPMassSource()) { }
        public GH_MassSource(SAPMassSource a) : base(a) { }
        public GH_MassSource(GH_MassSource a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_MassSource(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP/ETABS Mass Source"; } }
        public override string TypeName { get { return "SAP/ETABSMassSource"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
