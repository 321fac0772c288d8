namespace ZenviNia.Structure.Props
{
    /// <summary>
    /// Base of the area (shell, plane, membrane) section properties: a material and a thickness.
    /// </summary>
    public class Struct2DProp : StructObj
    {
        /// <summary>
        /// The optional settings an area property is made with.
        /// </summary>
        public class Parameters
        {
        }
        internal string mMaterial = "";
        internal double mThickness = 0;
        public string Material { get { return mMaterial; } set { mMaterial = value; } }

        public Struct2DProp() { }
        public Struct2DProp(int id, string name) : base(id, name) { }
    }
}
