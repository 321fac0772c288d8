namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Concrete filled tube section; the bake collects these apart from the other sections.
    /// </summary>
    public class SapSectFilledTube : SAPSect
    {
        public SapSectFilledTube(int id, string name, string material) : base(id, name, material) { }
    }
}
