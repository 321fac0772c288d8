/*
 * Wraps a Results1DOption in a Grasshopper goo so that 1D result options can be wired into
 * components. The two name properties give its displayed labels.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure.Results;

namespace ZenviNia.GH.Structure
{
    public class GH_Results1dOptions : GH_GG_Goo<Results1DOption>
    {
        /// <summary>
        /// Starts with a newly constructed Results1DOption, so Value is set even before any input
        /// arrives.
        /// </summary>
        public GH_Results1dOptions() : base(new Results1DOption()) { }
        public GH_Results1dOptions(Results1DOption obj) : base(obj) { }
        /// <summary>
        /// Duplicate builds its copy through this constructor, using the source's Value.
        /// </summary>
        public GH_Results1dOptions(GH_Results1dOptions obj) : base(obj.Value) { }
        public override IGH_Goo Duplicate()
        {
            return new GH_Results1dOptions(this);
        }
        public override string TypeDescription
        {
            get
            {
                return ("Structural Result1dOptions");
            }
        }
        public override string TypeName
        {
            get
            {
                return "StrResult1dOptions";
            }
        }
    }
}
