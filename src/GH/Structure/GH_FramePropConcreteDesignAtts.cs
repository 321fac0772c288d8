/*
 * Wraps a SAPDesignConcreteElementAtts value as Grasshopper goo so that concrete design attributes
 * for frame properties can pass between components; beyond fixed display strings it adds nothing
 * to what GH_Goo provides.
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
    public class GH_FramePropConcreteDesignAtts : GH_Goo<SAPDesignConcreteElementAtts>
    {
        public GH_FramePropConcreteDesignAtts() : base() { Value = new SAPDesignConcreteElementAtts(); }
        /// <summary>
        /// Duplicate calls this constructor, which only assigns ba.Value to the new wrapper and
        /// does no cloning of its own.
        /// </summary>
        public GH_FramePropConcreteDesignAtts(GH_FramePropConcreteDesignAtts ba) : base() { Value = ba.Value; }
        public GH_FramePropConcreteDesignAtts(SAPDesignConcreteElementAtts ba) : base() { Value = ba; }
        public override string ToString() { return "Frame Prop Concrete Design Atts"; }
        public override IGH_Goo Duplicate() { return new GH_FramePropConcreteDesignAtts(this); }
        /// <summary>
        /// Always true, even when the third constructor was given null.
        /// </summary>
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Frame Prop Concrete Design Atts"; } }
        public override string TypeName { get { return "Frame Prop Concrete Design Atts"; } }
    }
}
