namespace ZenviNia.SectionCatalogue
{
    /// <summary>
    /// The section catalogue of one region, listed by its title.
    /// </summary>
    public class StructRegCollection
    {
        public string Title { get; set; }
    }
}
