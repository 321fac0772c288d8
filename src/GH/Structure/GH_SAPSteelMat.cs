/*
 * Provides Grasshopper goo wrappers for SAP material choices, a solid property id, a design code
 * and CSA steel design overwrite data. The aluminium and cold-formed wrappers persist their enum
 * by name: Write stores ToString under a ReferenceData chunk, and Read parses it back through
 * Parse, which falls back to a default member. The remaining wrappers keep nothing in files: their
 * Write stores nothing, and Read either reports failure or reports success without restoring a
 * value.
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
using static ZenviNia.Structure.SAP.SapMaterial;

namespace ZenviNia.GH.Structure
{
    public class GH_StdAlum : GH_Goo<SapMaterialStdAluminium>
    {
        /// <summary>
        /// Defaults to PureAluminium, the same member that Parse falls back to.
        /// </summary>
        public GH_StdAlum() : base() { Value = SapMaterialStdAluminium.PureAluminium; }
        internal GH_StdAlum(SapMaterialStdAluminium r) : base(r) { }
        internal GH_StdAlum(GH_StdAlum restr) : base(restr.Value) { }
        /// <summary>
        /// Turns a stored enum name back into a member. A null, empty or unrecognised string makes
        /// Enum.Parse throw; the exception is swallowed and PureAluminium comes back instead. Case
        /// is not ignored, so a name that differs only in case also falls back. A numeric string is
        /// accepted by Enum.Parse and cast even when no member has that value.
        /// </summary>
        internal SapMaterialStdAluminium Parse(string str)
        {
            try
            {
                return (SapMaterialStdAluminium)Enum.Parse(typeof(SapMaterialStdAluminium), str);
            }
            catch (Exception) { }
            return SapMaterialStdAluminium.PureAluminium;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_StdAlum(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Alum"; } }
        public override string TypeName { get { return "SAP Alum"; } }
        /// <summary>
        /// Reads the name that Write stored under the key Alum; if the ReferenceData chunk is
        /// missing, it returns false and leaves Value as it was.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            var chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string sid = chunk.GetString("Alum");
                Value = Parse(sid);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Stores the enum name, for example PureAluminium, which Parse can turn back into the same
        /// member.
        /// </summary>
        public override bool Write(GH_IWriter writer)
        {
            var chunk = writer.CreateChunk("ReferenceData");
            chunk.SetString("Alum", this.ToString());
            return true;
        }
    }
    public class GH_StdColdFormed : GH_Goo<SapMaterialStdColdFormed>
    {
        /// <summary>
        /// Defaults to ColdFormedA500GR, which is also the fallback of Parse below.
        /// </summary>
        public GH_StdColdFormed() : base() { Value = SapMaterialStdColdFormed.ColdFormedA500GR; }
        internal GH_StdColdFormed(SapMaterialStdColdFormed r) : base(r) { }
        internal GH_StdColdFormed(GH_StdColdFormed restr) : base(restr.Value) { }
        /// <summary>
        /// Follows the same parsing rules as GH_StdAlum.Parse: any exception from Enum.Parse yields
        /// ColdFormedA500GR.
        /// </summary>
        internal SapMaterialStdColdFormed Parse(string str)
        {
            try
            {
                return (SapMaterialStdColdFormed)Enum.Parse(typeof(SapMaterialStdColdFormed), str);
            }
            catch (Exception) { }
            return SapMaterialStdColdFormed.ColdFormedA500GR;
        }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_StdColdFormed(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP ColdFormed"; } }
        public override string TypeName { get { return "SAP ColdFormed"; } }
        /// <summary>
        /// Mirror of Write: looks up the ColdFormed key in the ReferenceData chunk, and returns
        /// false without touching Value when the chunk is absent.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            var chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string sid = chunk.GetString("ColdFormed");
                Value = Parse(sid);
                return true;
            }
            return false;
        }
        public override bool Write(GH_IWriter writer)
        {
            var chunk = writer.CreateChunk("ReferenceData");
            chunk.SetString("ColdFormed", this.ToString());
            return true;
        }
    }
    /// <summary>
    /// Wraps a bare integer; the default constructor leaves it at 0, and ToString ignores the value
    /// entirely.
    /// </summary>
    public class GH_Struct3dProp : GH_Goo<int>
    {
        public GH_Struct3dProp() : base() { }
        internal GH_Struct3dProp(int r) : base(r) { }
        internal GH_Struct3dProp(GH_Struct3dProp restr) : base(restr.Value) { }
        public override string ToString() { return "SAP SOLID"; }
        public override IGH_Goo Duplicate() { return new GH_Struct3dProp(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP SolidType"; } }
        public override string TypeName { get { return "SolidType"; } }
        /// <summary>
        /// Always reports failure and restores nothing, matching Write, which stores nothing.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            return false;
        }
        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }

    public class GH_DesignCode : GH_Goo<SAPDesignCode>
    {
        public GH_DesignCode() : base() { }
        internal GH_DesignCode(SAPDesignCode r) : base(r) { }
        internal GH_DesignCode(GH_DesignCode task) : base(task.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_DesignCode(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Design Code"; } }
        public override string TypeName { get { return "SAP Design Code"; } }
        /// <summary>
        /// Reports success without reading anything, so a loaded wrapper keeps whatever Value its
        /// constructor gave it.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }

    public class GH_SAPDesignSteelCSADesignOverWrites : GH_Goo<SAPDesignSteelCSA.DesignOverWrite>
    {
        /// <summary>
        /// Unlike GH_DesignCode, the default constructor supplies a fresh DesignOverWrite.
        /// </summary>
        public GH_SAPDesignSteelCSADesignOverWrites() : base(new SAPDesignSteelCSA.DesignOverWrite()) { }
        internal GH_SAPDesignSteelCSADesignOverWrites(SAPDesignSteelCSA.DesignOverWrite r) : base(r) { }
        internal GH_SAPDesignSteelCSADesignOverWrites(GH_SAPDesignSteelCSADesignOverWrites restr) : base(restr.Value) { }
        public override string ToString() { return Value.ToString(); }
        public override IGH_Goo Duplicate() { return new GH_SAPDesignSteelCSADesignOverWrites(this); }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "SAP Steel Design CSA OverWrite"; } }
        public override string TypeName { get { return "SAPSteelDesignCSAOverWrite "; } }
        /// <summary>
        /// Read and Write both return true without touching the file, so this wrapper does not keep
        /// its data across saves.
        /// </summary>
        public override bool Read(GH_IReader reader)
        {
            return true;
        }
        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }
}
