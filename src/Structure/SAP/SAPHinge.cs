namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the frame hinge properties. Hinges are written in batches by the bake, not one by
    /// one.
    /// </summary>
    public class SAPHinge : SAPSect
    {
        public SAPHinge(string name) : base(0, name) { }
        public override string ToString()
        {
            return "Hinge " + Name;
        }
    }
}
