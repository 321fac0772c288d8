namespace ZenviNia.Structure.Design
{
    public class SAPDesignConcreteEurocode : SAPDesignCode
    {
    }
}
