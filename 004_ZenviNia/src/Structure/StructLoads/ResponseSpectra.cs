namespace ZenviNia.Structure.StructLoads
{
    /// <summary>
    /// Base of the functions (response spectra, time histories and others) load cases refer to by
    /// name.
    /// </summary>
    public class ResponseSpectra : StructObj
    {
        public ResponseSpectra() { }
        public ResponseSpectra(int id, string name) : base(id, name) { }
    }
}
