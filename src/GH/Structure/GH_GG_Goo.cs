/*
 * Common base for the structural result wrappers. It reports every value as valid, refuses all
 * casts and takes its display text from the wrapped value.
 */
using Grasshopper.Kernel.Types;
using System.Windows.Forms;

namespace ZenviNia.GH.Structure
{
    public abstract class GH_GG_Goo<T> : GH_Goo<T>
    {
        public GH_GG_Goo()
            : base()
        {
        }
        public GH_GG_Goo(T a) : base(a)
        {
        }

        /// <summary>
        /// Every cast fails and leaves target at its default.
        /// </summary>
        public override bool CastTo<Q>(ref Q target)
        {
            target = default(Q);
            return false;
        }
        /// <summary>
        /// This relies on Value being set, since it calls ToString on it directly.
        /// </summary>
        public override string ToString() { return Value.ToString(); }
        public override bool IsValid { get { return true; } }
        /// <summary>
        /// Read reports failure and Write reports success without storing anything, so none of
        /// these values is read back from a file.
        /// </summary>
        public override bool Read(GH_IO.Serialization.GH_IReader reader)
        {
            return false;
        }
        public override bool Write(GH_IO.Serialization.GH_IWriter writer)
        {
            return true;
        }
    }
}
