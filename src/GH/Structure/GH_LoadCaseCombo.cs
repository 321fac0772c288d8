/*
 * Specializes GH_LoadAggregate for StructLoadCaseCombination values, adding an ID property and the
 * same GH_Integer and int conversions GH_LoadCase offers. Its type names match those of the base
 * class. Because Value is typed StructLoadAggregate, ID is read from that type.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.StructLoads;
using static Grasshopper.Kernel.GH_TypeLib;

namespace ZenviNia.GH.Structure
{
    public class GH_LoadCaseCombo : GH_LoadAggregate, IGH_ComboCandidate
    {
        public GH_LoadCaseCombo() : base(new StructLoadCaseCombination()) { }
        public GH_LoadCaseCombo(StructLoadCaseCombination a) : base(a) { }
        public GH_LoadCaseCombo(GH_LoadCaseCombo a) : base(a.Value) { }
        public override string TypeDescription { get { return "Structural Load Case Combination"; } }
        public override string TypeName { get { return "StrLoadCaseCombo"; } }
        public int ID
        {
            get { return Value.ID; }
        }
        public override IGH_Goo Duplicate() { return new GH_LoadCaseCombo(this); }
        public override bool CastTo<T>(ref T target)
        {
            // The GH_Integer branch runs first, so object or IGH_Goo targets receive a GH_Integer
            // wrapping the ID rather than a boxed int.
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
    }
}
