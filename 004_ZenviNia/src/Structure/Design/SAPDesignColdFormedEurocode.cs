namespace ZenviNia.Structure.Design
{
    public class SAPDesignColdFormedEurocode : SAPDesignCode
    {
    }
}
