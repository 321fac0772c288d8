namespace ZenviNia.Structure
{
    /// <summary>
    /// Elastic isotropic material read from a model text, filled key by key.
    /// </summary>
    public class StructMaterialElasticIso : StructMaterial
    {
        public StructMaterialElasticIso() { }
        public StructMaterialElasticIso(int id) : base(id, "") { }
    }
}
