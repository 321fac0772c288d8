namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Concrete filled pipe section; the bake collects these apart from the other sections.
    /// </summary>
    public class SapSectFilledPipe : SAPSect
    {
        public SapSectFilledPipe(int id, string name, string material) : base(id, name, material) { }
    }
}
