namespace ZenviNia.Structure.StructLoads
{
    // A load direction together with the axes it is measured in.
    public class StructLoadDirection
    {
        internal AxisReference mAxis;
        internal DIRECTION mDirection;
        public StructLoadDirection(AxisReference axis, DIRECTION direction)
        {
            mAxis = axis;
            mDirection = direction;
        }
        public override string ToString()
        {
            return mAxis.ToString() + " " + mDirection.ToString();
        }
    }
}
