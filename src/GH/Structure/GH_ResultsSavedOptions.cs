/*
 * Wraps SAPResultsSavedOptions as Grasshopper goo; every cast fails, IsValid is always true and
 * text comes from Value.ToString.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    public class GH_ResultsSavedOptions : GH_Goo<SAPResultsSavedOptions>
    {
        /// <summary>
        /// No parameterless constructor exists, so each instance starts from a given
        /// SAPResultsSavedOptions or from another wrapper's Value.
        /// </summary>
        public GH_ResultsSavedOptions(SAPResultsSavedOptions a) : base(a) { }
        public GH_ResultsSavedOptions(GH_ResultsSavedOptions a) : base(a.Value) { }
        public override bool CastTo<T>(ref T target)
        {
            target = default(T);
            return false;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_ResultsSavedOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Results Saved Options"; } }
        public override string TypeName { get { return "ResultsSavedOptions"; } }
        public override bool Read(GH_IReader reader) { return false; }
        public override bool Write(GH_IWriter writer) { return true; }
    }
}
