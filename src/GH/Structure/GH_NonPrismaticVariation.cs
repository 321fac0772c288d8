using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.GGRhino;
using ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Enum wrapper for the non-prismatic section variation. It defaults to Uniform.
    /// </summary>
    public class GH_NonPrismaticVariation : GH_SSIEnum<SapSectNonPrismatic.Variation>
    {
        public GH_NonPrismaticVariation() : base(SapSectNonPrismatic.Variation.Uniform) { }
        public GH_NonPrismaticVariation(SapSectNonPrismatic.Variation a) : base(a) { }
    }
}
