namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelNZ3404 : SAPDesignCode
    {
    }
}
