/*
 * Wraps IFC import options for Grasshopper wires. A parameterless instance starts from options
 * constructed with the argument 1. Other instances take given options or another wrapper's value,
 * and every value is reported valid.
 */
using Rhino.Geometry;
using Grasshopper.Kernel.Geometry;
using Grasshopper.Kernel.Types;
using static ZenviNia.Ifc.IfcStructuralAnalysisModel;

namespace ZenviNia.GH.Structure
{
    public class GH_ConvertFromIfcOptions : GH_Goo<ConvertFromIfcOptions>
    {
        public GH_ConvertFromIfcOptions()
            : base( new ConvertFromIfcOptions(1))
        {
        }

        public GH_ConvertFromIfcOptions(GH_ConvertFromIfcOptions ba) : base(ba.Value) { }
        public GH_ConvertFromIfcOptions(ConvertFromIfcOptions ba) : base(ba) { }
        public override string ToString() { return "ConvertFromIfcOptions"; }
        /// <summary>
        /// The duplicate wraps the same Value object passed to a new wrapper, with no separate
        /// clone step.
        /// </summary>
        public override IGH_Goo Duplicate() { return new GH_ConvertFromIfcOptions(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "ConvertFromIfcOptions"; } }
        public override string TypeName { get { return "ConvertFromIfcOptions"; } }
    }
}
