namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Force controlled non-interacting hinge: yield as a proportion of the section's yield or as
    /// a user force, positive and negative, and whether capacity is lost at the maximum.
    /// </summary>
    public class SAPNonInteractingHingeForceControl : SAPNonInteractingHingeControl
    {
        public bool mUserSpecifiedForce = false;
        public double mPositive = 1, mNegative = 1;
        public bool mLoseCapacityAtMax = false;

        public SAPNonInteractingHingeForceControl() { }
        public SAPNonInteractingHingeForceControl(bool userSpecifiedForce, bool isSymetric)
        {
            mUserSpecifiedForce = userSpecifiedForce;
            mIsSymetric = isSymetric;
        }
        public SAPNonInteractingHingeForceControl(SAPNonInteractingHingeForceControl c)
        {
            mUserSpecifiedForce = c.mUserSpecifiedForce; mIsSymetric = c.mIsSymetric;
            mPositive = c.mPositive; mNegative = c.mNegative; mLoseCapacityAtMax = c.mLoseCapacityAtMax;
            mImmediateOccupancyPos = c.mImmediateOccupancyPos; mImmediateOccupancyNeg = c.mImmediateOccupancyNeg;
            mLifeSafetyPos = c.mLifeSafetyPos; mLifeSafetyNeg = c.mLifeSafetyNeg;
            mCollapsePreventionPos = c.mCollapsePreventionPos; mCollapsePreventionNeg = c.mCollapsePreventionNeg;
        }
        public override string ToString()
        {
            return "Hinge Force Control " + mPositive.ToString(ggBasic.niDOT) + "/" + mNegative.ToString(ggBasic.niDOT);
        }
    }
}
