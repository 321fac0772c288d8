namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// A stored result, as GH_ResultsStore wraps it; callers only create it.
    /// </summary>
    public class Result
    {
    }
}
