namespace ZenviNia.Structure.Elements
{
    public interface IStructDistributedLoad
    {
    }
}
