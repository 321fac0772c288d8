namespace ZenviNia.Structure
{
    /// <summary>
    /// Class containing The material properties for the fabric of a Structural Membrane.
    /// </summary>
    public class StructMaterialFabric : StructMaterial
    {

        /// <summary>
        /// Fabric stiffness is kept per direction, so ModulusX and ModulusY may differ for an
        /// orthotropic membrane.
        /// </summary>
        internal double ModulusX;
        internal double ModulusY;
        /// <summary>
        /// Defaults to false, so a fabric built with the parameterless constructor has no
        /// compression flag set.
        /// </summary>
        private bool hasCompression = false;

        /// <summary>
        /// Constructor using a user supplied id.
        /// </summary>
        public StructMaterialFabric(int id, string Name, double Ex, double Ey, double ν, double G, bool compression)
        {
            Id = id;
            mName = Name;
            ModulusX = Ex;
            ModulusY = Ey;
            mν = ν;
            mG = G;
            hasCompression = compression;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StructMaterialFabric() { }
    }
}
