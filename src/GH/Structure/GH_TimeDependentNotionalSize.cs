/*
 * Wraps a time-dependent notional size setting as Grasshopper goo so it can be passed between
 * components; the default is an auto-scale variant.
 */
using Rhino.Geometry;

using ZenviNia.Structure.SAP;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Documentation;

using GH_IO.Serialization;
using ZenviNia.Structure;
using ZenviNia.Structure.Design;

using GH = Grasshopper.Kernel;
using Rhino;
using Grasshopper.Kernel.Special;
using Grasshopper.GUI.Gradient;

namespace ZenviNia.GH.Structure
{
    public class GH_TimeDependentNotionalSize : GH_Goo<TimeDependentNotionalSize>
    {
        /// <summary>
        /// The value is typed as the base TimeDependentNotionalSize, so the auto-scale default
        /// built with 1 and any other subclass can be stored alike.
        /// </summary>
        public GH_TimeDependentNotionalSize() : base() { Value = new TimeDependentNotionalSizeAutoScale(1); }
        public GH_TimeDependentNotionalSize(GH_TimeDependentNotionalSize s) : base() { Value = s.Value; }
        public GH_TimeDependentNotionalSize(TimeDependentNotionalSize s) : base() { Value = s; }
        public override string ToString() { return "Time Dependent Notional Size"; }
        public override IGH_Goo Duplicate() { return new GH_TimeDependentNotionalSize(this); }
        /// <summary>
        /// Reports valid even for a null value passed to the third constructor.
        /// </summary>
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "TimeDependentNotionalSize"; } }
        public override string TypeName { get { return "TimeDependentNotionalSize"; } }
    }
}
