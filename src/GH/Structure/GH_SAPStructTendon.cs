/*
 * Wraps tendon layout points, tendon attributes and cable attributes as Grasshopper goo, and
 * declares an enum parameter for cable types. The goo classes assign the wrapped object on copy
 * without cloning it, and all of them report themselves valid.
 */
using System;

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
    public class GH_TendonLayoutPoint : GH_Goo<SAPTendonLayoutPoint>
    {
        public GH_TendonLayoutPoint() : base() { Value = new SAPTendonLayoutPoint(); }
        public GH_TendonLayoutPoint(SAPTendonLayoutPoint p) : base(p) { }
        /// <summary>
        /// Hands the whole wrapper to the GH_Goo copy constructor, which takes over its value;
        /// Duplicate reaches this constructor through DuplicateAlignmentPoint.
        /// </summary>
        public GH_TendonLayoutPoint(GH_TendonLayoutPoint p) : base(p) { }
        public GH_TendonLayoutPoint DuplicateAlignmentPoint() { return new GH_TendonLayoutPoint(this); }
        /// <summary>
        /// Unlike the attribute wrappers below, the label comes from the wrapped point's own
        /// ToString.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override bool IsValid { get { return true; } }
        public override IGH_Goo Duplicate() { return DuplicateAlignmentPoint(); }
        public override string TypeDescription { get { return "Tendon Layout Data Point"; } }
        public override string TypeName { get { return "TendonLayoutPt"; } }
    }
    public class GH_TendonAtts : GH_Goo<SAPTendonAtts>
    {
        public GH_TendonAtts() : base() { Value = new SAPTendonAtts(); }
        public GH_TendonAtts(GH_TendonAtts ba) : base() { Value = ba.Value; }
        public GH_TendonAtts(SAPTendonAtts ba) : base() { Value = ba; }
        /// <summary>
        /// Fixed label; it does not reflect the tendon attributes held in Value.
        /// </summary>
        public override string ToString() { return "MelmeBex Tendon Atts"; }
        public override IGH_Goo Duplicate() { return new GH_TendonAtts(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Tendon Attributes"; } }
        public override string TypeName { get { return "StrTendonAtts"; } }
    }
    public class GH_CableAtts : GH_Goo<SAPCableAtts>
    {
        /// <summary>
        /// Each default wrapper gets its own new SAPCableAtts.
        /// </summary>
        public GH_CableAtts() : base() { Value = new SAPCableAtts(); }
        public GH_CableAtts(GH_CableAtts ba) : base() { Value = ba.Value; }
        public GH_CableAtts(SAPCableAtts ba) : base() { Value = ba; }
        public override string ToString() { return "MelmeBex Cable Atts"; }
        public override IGH_Goo Duplicate() { return new GH_CableAtts(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Cable Attributes"; } }
        public override string TypeName { get { return "StrCableAtts"; } }
    }

    /// <summary>
    /// Exposes SAPCableType as a Grasshopper parameter through ggEnumParam; this class adds only
    /// its identity.
    /// </summary>
    public class ParameterCableType : ggEnumParam<SAPCableType> { public ParameterCableType() : base() { }
        /// <summary>
        /// Grasshopper identifies the parameter in saved files and in its component server by this
        /// GUID, so the GUID has to stay unchanged.
        /// </summary>
        public override Guid ComponentGuid { get { return new Guid("2CC72391-F47F-4DB6-9F53-65D495468552"); } }
    }
}
