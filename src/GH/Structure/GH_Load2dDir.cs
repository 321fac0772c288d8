/*
 * Wraps a DIRECTION2d value through GH_SSIEnum, defaulting to ZZ when no value is given.
 */
using Grasshopper.Kernel.Types;
using ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class GH_Load2dDir : GH_SSIEnum<DIRECTION2d>
    {
        public GH_Load2dDir() : base(DIRECTION2d.ZZ) { }
        public GH_Load2dDir(DIRECTION2d v) : base(v) { }
    }
}
