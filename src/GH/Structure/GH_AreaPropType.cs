using System;
using System.Linq;
using System.Text;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using Grasshopper.Kernel.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class GH_AreaPropType : GH_Goo<ShellType>
    {
        public GH_AreaPropType()
            : base()
        {
            // Shell is the default and also the fallback when stored text does not parse.
            Value = ShellType.Shell;
        }
        internal GH_AreaPropType(ShellType r)
            : base(r)
        { }
        /// <summary>
        /// Copies the enum value, so the copy is independent of the source.
        /// </summary>
        internal GH_AreaPropType(GH_AreaPropType restr)
            : base(restr.Value)
        { }

        /// <summary>
        /// Text that does not name a ShellType member, including null, falls back to Shell rather
        /// than failing the read.
        /// </summary>
        internal ShellType Parse(string str)
        {
            try
            {
                return (ShellType)System.Enum.Parse(typeof(ShellType), str);
            }
            catch (Exception) { }
            return ShellType.Shell;
        }

        /// <summary>
        /// Returns string representation to be displayed by Grasshopper
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Value.ToString();
        }
        /// <summary>
        /// Returns a duplicated copy of this GH Object
        /// </summary>
        /// <returns></returns>
        public override IGH_Goo Duplicate()
        {
            return new GH_AreaPropType(this);
        }
        /// <summary>
        /// Validity Check for the GH Object
        /// </summary>
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Returns public description of the GH Object
        /// </summary>
        public override string TypeDescription { get { return "SAP ShellType"; } }
        /// <summary>
        /// Returns internal name of the GH Object
        /// </summary>
        public override string TypeName { get { return "ShellType"; } }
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
                string str = chunk.GetString("ShellType");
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
            // Enum ToString gives the member name, which Enum.Parse in Read turns back into the
            // same value.
            writer.CreateChunk("ReferenceData").SetString("ShellType", ToString());
            return true;
        }
    }
    /// <summary>
    /// Goo wrapper for the plane type, handled like the shell type but falling back to Membrane.
    /// </summary>
    public class GH_AreaPlaneType : GH_Goo<PlaneType>
    {
        public GH_AreaPlaneType()
            : base()
        {
            Value = PlaneType.Membrane;
        }
        internal GH_AreaPlaneType(PlaneType r)
            : base(r)
        { }
        internal GH_AreaPlaneType(GH_AreaPlaneType restr)
            : base(restr.Value)
        { }

        internal PlaneType Parse(string str)
        {
            try
            {
                // Text that does not name a PlaneType member, including null, yields Membrane.
                return (PlaneType)System.Enum.Parse(typeof(PlaneType), str);
            }
            catch (Exception) { }
            return PlaneType.Membrane;
        }

        /// <summary>
        /// Returns string representation to be displayed by Grasshopper
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Value.ToString();
        }
        /// <summary>
        /// Returns a duplicated copy of this GH Object
        /// </summary>
        /// <returns></returns>
        public override IGH_Goo Duplicate()
        {
            return new GH_AreaPlaneType(this);
        }
        /// <summary>
        /// Validity Check for the GH Object
        /// </summary>
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Returns public description of the GH Object
        /// </summary>
        public override string TypeDescription { get { return "SAP PlaneType"; } }
        /// <summary>
        /// Returns internal name of the GH Object
        /// </summary>
        public override string TypeName { get { return "PlaneType"; } }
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
                string str = chunk.GetString("PlaneType");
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
            writer.CreateChunk("ReferenceData").SetString("PlaneType", ToString());
            return true;
        }
    }
}
