using System;
using System.Linq;
using System.Text;
using Grasshopper.Kernel.Types;
using Rhino;
using Rhino.Geometry;
using Rhino.DocObjects;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Grasshopper GH Object for Node Restraint Class
    /// </summary>
    public class GH_NodeRestraint : GH_Goo<StructNodeRestraint>
    {
        public GH_NodeRestraint()
            : base()
        {
            Value = new StructNodeRestraint();
        }
        internal GH_NodeRestraint(StructNodeRestraint r)
            : base(r)
        { }
        internal GH_NodeRestraint(GH_NodeRestraint restr)
            : base(restr)
        { }
        public GH_NodeRestraint DuplicateNodeRestraint()
        {
            return new GH_NodeRestraint(this);
        }

        internal StructNodeRestraint Parse(string str)
        {
            // Strings longer than six characters give an unrestrained result; shorter ones throw
            // on indexing and null throws too, so Read expects exactly six flag characters.
            if (str.Length > 6)
                return new StructNodeRestraint();
            StructNodeRestraint restraint = new StructNodeRestraint();
            // Each position holds one degree of freedom in the order X, Y, Z, XX, YY, ZZ; only 'R'
            // sets a restraint, and any other character leaves it free.
            if (str[0] == 'R') restraint.X = true;
            if (str[1] == 'R') restraint.Y = true;
            if (str[2] == 'R') restraint.Z = true;
            if (str[3] == 'R') restraint.XX = true;
            if (str[4] == 'R') restraint.YY = true;
            if (str[5] == 'R') restraint.ZZ = true;
            return restraint;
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
            return DuplicateNodeRestraint();
        }
        /// <summary>
        /// Validity Check for the GH Object
        /// </summary>
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Returns public description of the GH Object
        /// </summary>
        public override string TypeDescription { get { return "Structural Node Restraint"; } }
        /// <summary>
        /// Returns internal name of the GH Object
        /// </summary>
        public override string TypeName { get { return "StrNodeRstrnt"; } }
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
                string str = chunk.GetString("NodeRestraint");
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
            // The stored text is StructNodeRestraint.ToString, so Parse only round-trips it if
            // that string has the six-character form.
            writer.CreateChunk("ReferenceData").SetString("NodeRestraint", ToString());
            return true;
        }
    }
}
