namespace ZenviNia.Structure.Design
{
    // A design code named as the program names it, used with the program's own preferences.
    public class SAPDesignCodeByReference : SAPDesignCode
    {
        public SAPDesignCodeByReference(string codeName, Material material) : base(material, codeName) { }
    }
}
