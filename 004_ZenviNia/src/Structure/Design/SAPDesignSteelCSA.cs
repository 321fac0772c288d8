namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelCSA : SAPDesignCode
    {
    }
}
