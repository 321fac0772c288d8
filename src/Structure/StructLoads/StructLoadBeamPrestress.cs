namespace ZenviNia.Structure.StructLoads
{
    // Base of the prestress loads carried by frames and tendons.
    public class StructLoadBeamPrestress : StructLoad
    {
        public StructLoadBeamPrestress() { }
        public StructLoadBeamPrestress(int loadCase, int elementId) : base(loadCase, elementId) { }
    }
}
