namespace ZenviNia.Structure
{
    /// <summary>
    /// A field of the wind tables, as WindDefinitionBaker.Find gives it.
    /// </summary>
    public class WindDefinitionHandle
    {
        internal string Field;
        internal WindDefinitionHandle(string field) { Field = field; }
    }
}
