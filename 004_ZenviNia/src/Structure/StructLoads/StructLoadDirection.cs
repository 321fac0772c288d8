namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A load direction together with the axes it is measured in.
    /// </summary>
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
