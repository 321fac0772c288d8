namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Base of the prestress loads carried by frames and tendons.
    /// </summary>
    public class StructLoadBeamPrestress : StructLoad
    {
        public StructLoadBeamPrestress() { }
        public StructLoadBeamPrestress(int loadCase, int elementId) : base(loadCase, elementId) { }
    }
}
