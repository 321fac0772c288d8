namespace ZenviNia.Structure
{
    /// <summary>
    /// Attributes given to areas when they are created.
    /// </summary>
    public class StructAreaAtts
    {
        public StructAreaAtts() { }
    }
}
