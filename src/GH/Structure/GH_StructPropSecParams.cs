/*
 * Carries section property parameters through Grasshopper, using the alias Base for StructPropSec.
 * The class is internal, so only this assembly can create it. Its only constructor needs a value.
 * Every text property returns one fixed label, and IsValid is always true.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel;
using System.Collections.Concurrent;
using Base = ZenviNia.Structure.Props.StructPropSec;
using ZenviNia.Structure.Props;

namespace ZenviNia.GH.Structure
{
    internal class GH_StructPropSecParams : GH_Goo <Base.Parameters>
    {
        public GH_StructPropSecParams(Base.Parameters val)
            : base(val)
        {
        }

        /// <summary>
        /// The duplicate is built from the same Value passed straight to the constructor.
        /// </summary>
        public override IGH_Goo Duplicate()
        {
            return new GH_StructPropSecParams(Value);
        }

        public override bool IsValid
        {
            get { return true; }
        }

        public override string ToString()
        {
            return "StructPropSecParams";
        }

        public override string TypeDescription
        {
            get { return "StructPropSecParams"; }
        }

        public override string TypeName
        {
            get { return "StructPropSecParams"; }
        }
    }
}
