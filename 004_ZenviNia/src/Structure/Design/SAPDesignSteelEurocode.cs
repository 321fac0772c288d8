namespace ZenviNia.Structure.Design
{
    public class SAPDesignSteelEurocode : SAPDesignCode
    {
    }
}
