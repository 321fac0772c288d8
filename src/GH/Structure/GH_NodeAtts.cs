/*
 * Wraps StructNodeAttributes for Grasshopper. The parameterless constructor provides a new default
 * attributes object, and the copy constructor used by Duplicate passes the source wrapper to the
 * GH_Goo base.
 */
using System;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using ZenviNia.Structure;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Geometry;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper GH Object for Node Attributes
    /// </summary>
    public class GH_NodeAtts : GH_Goo<StructNodeAttributes>
    {
        public GH_NodeAtts()
            : base()
        {
            Value = new StructNodeAttributes();
        }
        public GH_NodeAtts(GH_NodeAtts na)
            : base(na)
        {
        }
        public GH_NodeAtts(StructNodeAttributes na)
            : base(na)
        {
        }
        public override string ToString()
        {
            // The label is fixed and never reads Value, so every node-attribute wrapper looks the
            // same in Grasshopper.
            return @"MelmeBex Node Atts";
        }

        public GH_NodeAtts DuplicateNodeAtts()
        {
            return new GH_NodeAtts(this);
        }
        public override IGH_Goo Duplicate()
        {
            return DuplicateNodeAtts();
        }
        public override bool IsValid { get { return true; } }
        public override string TypeDescription { get { return "Structural Node Attributes"; } }
        public override string TypeName { get { return "StrNodeAtts"; } }
        /// <summary>
        /// Read and Write both report success without touching the archive. Nothing of Value is
        /// saved, and a wrapper that is read keeps whatever Value it had before Read.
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
