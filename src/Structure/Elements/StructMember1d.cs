namespace ZenviNia.Structure.Elements
{
    /// <summary>
    /// Member along a curve.
    /// </summary>
    public class StructMember1d : StructMember
    {
        public class StructMember1dAtts
        {
        }
    }
}
