namespace ZenviNia.Structure.StructLoads
{
    // Base of everything the program can be asked to solve or combine: analysis cases and
    // combinations.
    public class StructAnalysisCase : StructObj
    {
        public int Index { get { return mId; } set { mId = value; } }
        public StructAnalysisCase() { }
        public StructAnalysisCase(int id, string name) : base(id, name) { }
    }
}
