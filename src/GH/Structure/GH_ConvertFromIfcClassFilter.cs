/*
 * Wraps an IFC import class filter so it can move along Grasshopper wires. A new wrapper starts
 * from a freshly built filter, and the other constructors take a filter or copy another wrapper's
 * value. Every text property returns the same fixed label, and IsValid is always true.
 */
using Grasshopper.Kernel.Types;
using static ZenviNia.Ifc.IfcStructuralAnalysisModel;

namespace ZenviNia.GH.Structure
{
    public class GH_ConvertFromIfcClassFilter : GH_Goo<ConvertFromIfcOptions.ClassFilter>
    {
        public GH_ConvertFromIfcClassFilter()
            : base(new ConvertFromIfcOptions.ClassFilter())
        {
        }

        public GH_ConvertFromIfcClassFilter(GH_ConvertFromIfcClassFilter ba) : base(ba.Value) { }
        public GH_ConvertFromIfcClassFilter(ConvertFromIfcOptions.ClassFilter ba) : base(ba) { }
        public override string ToString() { return "ConvertFromIfcClassFilter"; }
        /// <summary>
        /// The copy is a new wrapper around this instance's Value; nothing on the filter itself is
        /// called to clone it.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ConvertFromIfcClassFilter(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "ConvertFromIfcClassFilter"; } }
        public override string TypeName { get { return "ConvertFromIfcClassFilter"; } }
    }
}
