namespace ZenviNia.Structure.Design
{
    public class SAPDesignConcreteACI318 : SAPDesignCode
    {
    }
}
