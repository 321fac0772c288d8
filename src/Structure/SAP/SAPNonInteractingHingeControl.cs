/*
 * Holds the symmetry flag and the six acceptance limits shared by force and deformation controlled
 * hinges. A nested criteria type carries the same six limits on its own. setAcceptanceCriteria
 * copies each value into the control, so later changes to the criteria object do not reach it. The
 * defaults are ±0.5, ±0.8 and ±1.
 */
namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the controls of a non-interacting hinge: symmetry and the acceptance criteria.
    /// </summary>
    public class SAPNonInteractingHingeControl
    {
        /// <summary>
        /// Acceptance limits, positive and negative, for immediate occupancy, life safety and
        /// collapse prevention.
        /// </summary>
        public class SAPHingeAcceptanceCriteria
        {
            public double mImmediateOccupancyPos = 0.5, mImmediateOccupancyNeg = -0.5;
            public double mLifeSafetyPos = 0.8, mLifeSafetyNeg = -0.8;
            public double mCollapsePreventionPos = 1, mCollapsePreventionNeg = -1;
            public SAPHingeAcceptanceCriteria() { }
            public override string ToString()
            {
                // Only the positive limit of each level is shown.
                return "Acceptance IO " + mImmediateOccupancyPos.ToString(ggBasic.niDOT) + " LS " + mLifeSafetyPos.ToString(ggBasic.niDOT) + " CP " + mCollapsePreventionPos.ToString(ggBasic.niDOT);
            }
        }
        public bool mIsSymetric = true;
        public double mImmediateOccupancyPos = 0.5, mImmediateOccupancyNeg = -0.5;
        public double mLifeSafetyPos = 0.8, mLifeSafetyNeg = -0.8;
        public double mCollapsePreventionPos = 1, mCollapsePreventionNeg = -1;

        public SAPNonInteractingHingeControl() { }
        /// <summary>
        /// The criteria object must not be null. All six limits are overwritten, with no check of
        /// their sign or order.
        /// </summary>
        public void setAcceptanceCriteria(SAPHingeAcceptanceCriteria c)
        {
            mImmediateOccupancyPos = c.mImmediateOccupancyPos; mImmediateOccupancyNeg = c.mImmediateOccupancyNeg;
            mLifeSafetyPos = c.mLifeSafetyPos; mLifeSafetyNeg = c.mLifeSafetyNeg;
            mCollapsePreventionPos = c.mCollapsePreventionPos; mCollapsePreventionNeg = c.mCollapsePreventionNeg;
        }
    }
}
