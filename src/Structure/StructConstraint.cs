namespace ZenviNia.Structure
{
    /// <summary>
    /// Joint constraint of the model, known to the analysis program by its name.
    /// </summary>
    public class StructConstraint : StructObj
    {
        public StructConstraint() { }
        public StructConstraint(string name) : base(0, name) { }
    }
}
