/*
 * Wraps eight design-overwrite types, one per design code and material family, as Grasshopper goo
 * so they can be passed along component wires. Every wrapper follows the same pattern: a public
 * parameterless constructor wraps a freshly built overwrite, an internal constructor wraps a given
 * one, and an internal copy constructor serves Duplicate. Validity is a constant true, and the
 * display text comes from the wrapped value's own ToString. Read and Write report success without
 * touching the reader or writer, so these overrides put nothing about the wrapped value into a
 * saved document.
 */
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Carries a SAPDesignSteelAISC360.DesignOverWrite. Its two wrapping constructors are internal,
    /// so only code in this assembly can wrap an existing overwrite, while outside code gets the
    /// default one.
    /// </summary>
    public class GH_SAPDesignSteelAISC360DesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite>
    { 
        /// <summary>
        /// Starts Value from a new default overwrite rather than leaving it unset, so ToString has
        /// an object to call on.
        /// </summary>
        public GH_SAPDesignSteelAISC360DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite()) { }
        internal GH_SAPDesignSteelAISC360DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelAISC360.DesignOverWrite r) : base(r) { }
        /// <summary>
        /// Hands the other wrapper's Value straight to the base instead of building a new
        /// overwrite; if DesignOverWrite is a reference type, the copy and the original then point
        /// at the same object.
        /// </summary>
        internal GH_SAPDesignSteelAISC360DesignOverWrites(GH_SAPDesignSteelAISC360DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        /// <summary>
        /// Goes through the copy constructor above, so a duplicate shares Value in the same way.
        /// </summary>
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignSteelAISC360DesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Steel Design AISC360 OverWrite";
        public override string TypeName => "SAPSteelDesignAISC360OverWrite ";
        /// <summary>
        /// Returns true without reading anything, so the wrapper keeps whatever Value its
        /// constructor set.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Same shape as the AISC360 wrapper but carrying the SAPDesignSteelEurocode overwrite; only
    /// the wrapped type and the two name strings differ.
    /// </summary>
    public class GH_SAPDesignSteelEurocodeDesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite>
    {
        public GH_SAPDesignSteelEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignSteelEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelEurocodeDesignOverWrites(GH_SAPDesignSteelEurocodeDesignOverWrites restr) : base(restr.Value) { }
        /// <summary>
        /// Defers entirely to the overwrite, so the text shown in a panel is whatever that class
        /// prints.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignSteelEurocodeDesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Steel Design Eurocode OverWrite";
        public override string TypeName => "SAPSteelDesignEurocodeOverWrite ";
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the cold-formed Eurocode overwrite, built on the same constructor trio as the
    /// steel wrappers.
    /// </summary>
    public class GH_SAPDesignColdFormedEurocodeDesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite>
    {
        public GH_SAPDesignColdFormedEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignColdFormedEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignColdFormedEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignColdFormedEurocodeDesignOverWrites(GH_SAPDesignColdFormedEurocodeDesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignColdFormedEurocodeDesignOverWrites(this); }
        /// <summary>
        /// Constant true, so Grasshopper treats every instance as valid whatever the overwrite
        /// holds.
        /// </summary>
        public override bool IsValid => true;
        public override string TypeDescription => "SAP ColdFormed Design Eurocode OverWrite";
        public override string TypeName => "SAPColdFormedDesignEurocodeOverWrite ";
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the ACI318 concrete overwrite; it differs from the others only in the wrapped
    /// type and its labels.
    /// </summary>
    public class GH_SAPDesignConcreteACI318DesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite>
    {
        public GH_SAPDesignConcreteACI318DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite()) { }
        internal GH_SAPDesignConcreteACI318DesignOverWrites(ZenviNia.Structure.Design.SAPDesignConcreteACI318.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignConcreteACI318DesignOverWrites(GH_SAPDesignConcreteACI318DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignConcreteACI318DesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Concrete Design ACI318 OverWrite";
        public override string TypeName => "SAPConcreteDesignACI318OverWrite ";
        /// <summary>
        /// Reads nothing and reports success; the matching Write below likewise stores nothing.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the ACI350 concrete overwrite, following the same pattern.
    /// </summary>
    public class GH_SAPDesignConcreteACI350DesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteACI350.DesignOverWrite>
    {
        public GH_SAPDesignConcreteACI350DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignConcreteACI350.DesignOverWrite()) { }
        internal GH_SAPDesignConcreteACI350DesignOverWrites(ZenviNia.Structure.Design.SAPDesignConcreteACI350.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignConcreteACI350DesignOverWrites(GH_SAPDesignConcreteACI350DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignConcreteACI350DesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Concrete Design ACI350 OverWrite";
        public override string TypeName => "SAPConcreteDesignACI350OverWrite ";
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the Eurocode concrete overwrite, following the same pattern.
    /// </summary>
    public class GH_SAPDesignConcreteEurocodeDesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite>
    {
        public GH_SAPDesignConcreteEurocodeDesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite()) { }
        internal GH_SAPDesignConcreteEurocodeDesignOverWrites(ZenviNia.Structure.Design.SAPDesignConcreteEurocode.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignConcreteEurocodeDesignOverWrites(GH_SAPDesignConcreteEurocodeDesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignConcreteEurocodeDesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Concrete Design Eurocode OverWrite";
        public override string TypeName => "SAPConcreteDesignEurocodeOverWrite ";
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the AS4100 steel overwrite, following the same pattern.
    /// </summary>
    public class GH_SAPDesignSteelAS4100DesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite>
    { 
        public GH_SAPDesignSteelAS4100DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite()) { }
        internal GH_SAPDesignSteelAS4100DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelAS4100.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelAS4100DesignOverWrites(GH_SAPDesignSteelAS4100DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignSteelAS4100DesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Steel Design AS4100 OverWrite";
        public override string TypeName => "SAPSteelDesignAS4100OverWrite ";
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }
    /// <summary>
    /// Wrapper for the NZ3404 steel overwrite, following the same pattern.
    /// </summary>
    public class GH_SAPDesignSteelNZ3404DesignOverWrites : Grasshopper.Kernel.Types.GH_Goo<ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite>
    {
        public GH_SAPDesignSteelNZ3404DesignOverWrites() : base(new ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite()) { }
        internal GH_SAPDesignSteelNZ3404DesignOverWrites(ZenviNia.Structure.Design.SAPDesignSteelNZ3404.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelNZ3404DesignOverWrites(GH_SAPDesignSteelNZ3404DesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override Grasshopper.Kernel.Types.IGH_Goo Duplicate() { return new GH_SAPDesignSteelNZ3404DesignOverWrites(this); }
        public override bool IsValid => true;
        public override string TypeDescription => "SAP Steel Design NZ3404 OverWrite";
        public override string TypeName => "SAPSteelDesignNZ3404OverWrite ";
        /// <summary>
        /// Like Read, reports success and writes nothing to the writer.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader) { return true; }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer) { return true; }
    }

}
