namespace ZenviNia.Structure.Elements
{
    public interface IStructPointLoad
    {
    }
}
