/*
 * Keeps a fiber hinge's fibers and length; the constructor copies the given fibers into the
 * hinge's own list, so later changes to the caller's list don't reach it, and null leaves it
 * empty.
 */
using System.Collections.Generic;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Fiber P-M2-M3 hinge: its fibers and its length, relative or absolute.
    /// </summary>
    public class SAPHingeDefinitionFiber : SAPHinge
    {
        /// <summary>
        /// Tells whether mHingeLength is taken relative to the frame length or as an absolute
        /// length.
        /// </summary>
        internal bool mRelativeLength;
        internal double mHingeLength;
        internal List<SAPFiberHingeData> mFibers = new List<SAPFiberHingeData>();

        public SAPHingeDefinitionFiber(string name, bool relativeLength, double hingeLength, List<SAPFiberHingeData> fibers) : base(name)
        {
            mRelativeLength = relativeLength;
            mHingeLength = hingeLength;
            if (fibers != null)
                mFibers.AddRange(fibers);
        }
    }
}
