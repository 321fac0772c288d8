/*
 * Carries a StructLoadCaseCombination.Type value through GH_SSIEnum; built without an argument it
 * holds Linear, and the other constructor accepts any member.
 */
using System;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class GH_LoadComboType : GH_SSIEnum<StructLoadCaseCombination.Type>
    {
        public GH_LoadComboType() : base(StructLoadCaseCombination.Type.Linear) { }
        public GH_LoadComboType(StructLoadCaseCombination.Type a) : base(a) { }
    }
}
