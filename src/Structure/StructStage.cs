namespace ZenviNia.Structure
{
    /// <summary>
    /// Stage of a staged-construction analysis.
    /// </summary>
    public class StructStage : StructObj
    {
        public StructStage() { }
        public StructStage(int id, string name) : base(id, name) { }
    }
}
