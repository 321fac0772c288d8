/*
 * Carries 2D result display options through Grasshopper on the shared result wrapper base. A
 * parameterless instance wraps newly constructed options, and other instances take options or
 * another wrapper's value.
 */
using ZenviNia.Structure.Results;
using Grasshopper.Kernel.Types;

namespace ZenviNia.GH.Structure
{
    public class GH_Results2dOptions : GH_GG_Goo<Results2DOption>
    {
        public GH_Results2dOptions()
            : base(new Results2DOption())
        {
        }

        public GH_Results2dOptions(Results2DOption a)
            : base(a)
        {
        }

        public GH_Results2dOptions(GH_Results2dOptions a)
            : base(a.Value)
        {
        }

        /// <summary>
        /// The duplicate is a new wrapper around the same Value.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_Results2dOptions(this);
        }

        public override string TypeDescription
        {
            get { return "Structural Result2dOptions"; }
        }

        public override string TypeName
        {
            get { return "StrResult2dOptions"; }
        }
    }
}
