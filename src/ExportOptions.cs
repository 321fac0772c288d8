namespace ZenviNia
{
    public class ExportOptions
    {
        // Compliant writes each shell triangle as its own surface member on shared nodes.
        public bool Compliant = true;
        // The exchange with the analysis program needs IFC4: IFC2x3 carries no material values.
        public bool IFC4 = true;
        public bool GenerateVerticalColumns = false;
    }
}
