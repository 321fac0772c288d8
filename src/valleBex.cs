namespace ZenviNia
{
    /// <summary>
    /// The same helpers as ggBasic under the name some files use.
    /// </summary>
    public class valleBex : ggBasic
    {
    }
}
