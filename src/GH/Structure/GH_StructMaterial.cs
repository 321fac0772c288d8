using System;
using System.Linq;
using System.Text;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using Rhino.Collections;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper GH Object for Material class
    /// </summary>
    public class GH_StructMaterial : GH_Goo<ZenviNia.Structure.StructMaterial>
    {
        /// <summary>
        /// Default constructor
        /// </summary>
        public GH_StructMaterial()
            : base()
        {
            // A new material starts from StructMaterial.Default(), so it is never null until Read
            // replaces it.
            Value = StructMaterial.Default();
        }
        internal GH_StructMaterial(StructMaterial r)
            : base(r)
        { }
        internal GH_StructMaterial(GH_StructMaterial restr)
            : base(restr)
        { }

        /// <summary>
        /// Any exception from SapMaterial.Parse is swallowed and null is returned, so reading a bad
        /// string leaves Value null while Read still reports success.
        /// </summary>
        internal StructMaterial Parse(string str)
        {
            try
            {
                return SapMaterial.Parse(str);
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Returns string representation to be displayed by Grasshopper
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
          // An empty string is returned for a null value, and Write stores that same empty string.
          if (Value != null)
            return Value.ToString();
            return "";
        }
        /// <summary>
        /// Returns a duplicated copy of this GH Object
        /// </summary>
        /// <returns></returns>
        public override IGH_Goo Duplicate()
        {
            return new GH_StructMaterial(this);
        }
        /// <summary>
        /// Validity Check for the GH Object
        /// </summary>
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Returns public description of the GH Object
        /// </summary>
        public override string TypeDescription { get { return "Standard Structural Material"; } }
        /// <summary>
        /// Returns internal name of the GH Object
        /// </summary>
        public override string TypeName { get { return "StrMat"; } }
        /// <summary>
        /// De-Serialization routine from Grasshopper
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public override bool Read(GH_IReader reader)
        {
            GH_IReader chunk = reader.FindChunk("ReferenceData");
            if (chunk != null)
            {
                string str = chunk.GetString("StructMaterial");
                // Parse may yield null here; Read returns true whenever the chunk exists, whatever
                // Parse returned.
                Value = Parse(str);
                return true;
            }

            return false;
        }
        /// <summary>
        /// Serialization routine from Grasshopper
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IWriter writer)
        {
            // The saved form is the display string, so Read can restore only what
            // SapMaterial.Parse accepts from ToString output.
            writer.CreateChunk("ReferenceData").SetString("StructMaterial", ToString());
            return true;
        }
    }
    /// <summary>
    /// Goo wrapper for a fabric material; it has no persistence, since Write stores nothing and
    /// Read always fails.
    /// </summary>
    public class GH_StructFabricMaterial : GH_Goo<ZenviNia.Structure.StructMaterialFabric>
    {
        public GH_StructFabricMaterial()
            : base()
        {
            Value = new ZenviNia.Structure.StructMaterialFabric();
        }
        internal GH_StructFabricMaterial(StructMaterialFabric r)
            : base(r)
        { }
        public override string TypeDescription { get { return "Fabric Structural Material"; } }
        public override string TypeName { get { return "StrFabMat"; } }
        internal GH_StructFabricMaterial(GH_StructFabricMaterial restr)
            : base(restr)
        { }

        /// <summary>
        /// Always returns null, whatever the input.
        /// </summary>
        internal StructMaterialFabric Parse(string str)
        {
            return null;
        }

        /// <summary>
        /// Returns string representation to be displayed by Grasshopper
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // No null check here, unlike the standard material, so a null Value throws.
            return Value.ToString();
        }
        /// <summary>
        /// Returns a duplicated copy of this GH Object
        /// </summary>
        /// <returns></returns>
        public override IGH_Goo Duplicate()
        {
            return new GH_StructFabricMaterial(this);
        }
        /// <summary>
        /// Validity Check for the GH Object
        /// </summary>
        public override bool IsValid { get { return true; } }

        /// <summary>
        /// De-Serialization routine from Grasshopper
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public override bool Read(GH_IReader reader)
        {
            return false;
        }
        /// <summary>
        /// Serialization routine from Grasshopper
        /// </summary>
        /// <param name="writer"></param>
        /// <returns></returns>
        public override bool Write(GH_IWriter writer)
        {
            return true;
        }
    }
}
