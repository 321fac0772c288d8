namespace ZenviNia
{
    public class ExportOptions
    {
        // Compliant writes each shell triangle as its own surface member on shared nodes.
        public bool Compliant = true;
        public bool IFC4 = false;
        public bool GenerateVerticalColumns = false;
    }
}
