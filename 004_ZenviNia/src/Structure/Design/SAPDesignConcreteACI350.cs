namespace ZenviNia.Structure.Design
{
    public class SAPDesignConcreteACI350 : SAPDesignCode
    {
    }
}
