/*
 * Gives structural properties their own wrapper type while reusing all of GH_StructObj's
 * behaviour.
 */
using ZenviNia.Structure;
using Grasshopper.Kernel;

namespace ZenviNia.GH.Structure
{
  public class GH_StructProp : GH_StructObj
  {
        internal GH_StructProp(StructObj o)
        :base(o)
        {
        }

        /// <summary>
        /// Chains to the base parameterless constructor, so Value starts null.
        /// </summary>
        internal GH_StructProp()
        {
        }
    }
}
