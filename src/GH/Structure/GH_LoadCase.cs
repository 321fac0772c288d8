/*
 * Wraps a SAPLoadPattern as Grasshopper goo and exposes the pattern's ID, both through the ID
 * property and through CastTo, which turns it into a GH_Integer or an int. A parameterless
 * instance wraps a pattern of type DEAD; every other conversion fails.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;
using static Grasshopper.Kernel.GH_TypeLib;
namespace ZenviNia.GH.Structure
{
    public class GH_LoadCase : GH_Goo<SAPLoadPattern>
    {
        public GH_LoadCase() : base(new SAPLoadPattern(0, "", SAPLoadPattern.LOADTYPE.DEAD, 0)) { }
        public GH_LoadCase(SAPLoadPattern a) : base(a) { }
        public GH_LoadCase(GH_LoadCase a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            // GH_Integer is tested first, so a request for IGH_Goo or object also gets a
            // GH_Integer: for ID 12, CastTo<object> yields a GH_Integer holding 12, not a boxed
            // int.
            if (typeof(T).IsAssignableFrom(t_gh_int))
            {
                object o = new GH_Integer(Value.ID);
                target = (T)o;
                return true;
            }
            if (typeof(T).IsAssignableFrom(t_int32))
            {
                object ii = Value.ID;
                target = (T)ii;
                return true;
            }
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_LoadCase(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Load Case"; } }
        public override string TypeName { get { return "StrLoadCase"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
        public int ID
        {
            get { return Value.ID; }
        }
    }
}
