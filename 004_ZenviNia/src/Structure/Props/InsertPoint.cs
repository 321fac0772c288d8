namespace ZenviNia.Structure.Props
{
    public enum InsertPoint
    {
    }
}
