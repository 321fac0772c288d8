using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the type-specific data of a material (steel, concrete, rebar): the type it makes
    /// the material, and its weight when set by weight.
    /// </summary>
    public class SapMaterialParams
    {
        public SAPMaterialType mSAPMaterialType = SAPMaterialType.NoDesign;
        public bool mSetByWeight = false;
        public double mWeight = 0;

        public SapMaterialParams() { }
        /// <summary>
        /// Writes the type-specific data; stresses are scaled like the modulus.
        /// </summary>
        internal virtual int Apply(cSapModel model, string name, double stressFactor)
        {
            return 0;
        }
    }
}
