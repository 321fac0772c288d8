namespace ZenviNia.Structure.StructLoads
{
    // Base of the functions (response spectra, time histories and others) load cases refer to by
    // name.
    public class ResponseSpectra : StructObj
    {
        public ResponseSpectra() { }
        public ResponseSpectra(int id, string name) : base(id, name) { }
    }
}
