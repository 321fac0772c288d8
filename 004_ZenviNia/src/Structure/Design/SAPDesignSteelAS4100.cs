namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelAS4100 : SAPDesignCode
    {
    }
}
