namespace ZenviNia.Structure
{
    /// <summary>
    /// Names used when reading model text written by ETABS.
    /// </summary>
    public class StructETABS
    {
        public class ETABS
        {
            internal const string ATT_UNIQUENAME = "UniqueName";
        }
    }
}
