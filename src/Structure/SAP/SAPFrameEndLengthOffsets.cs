namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// End length offsets of a frame: automatic from connectivity, or two given lengths, with
    /// the rigid zone factor.
    /// </summary>
    public class SAPFrameEndLengthOffsets
    {
        internal bool AutoOffset = false;
        internal double Length1, Length2, RigidZoneFactor;

        public SAPFrameEndLengthOffsets(double length1, double length2, double rigidZoneFactor)
        {
            Length1 = length1;
            Length2 = length2;
            RigidZoneFactor = rigidZoneFactor;
        }
        public SAPFrameEndLengthOffsets(bool auto, double rigidZoneFactor)
        {
            AutoOffset = auto;
            RigidZoneFactor = rigidZoneFactor;
        }
        public override string ToString()
        {
            return "End Offsets " + (AutoOffset ? "Auto" : Length1.ToString(ggBasic.niDOT) + "," + Length2.ToString(ggBasic.niDOT)) + " RZ " + RigidZoneFactor.ToString(ggBasic.niDOT);
        }
    }
}
