namespace ZenviNia.Structure.Props
{
    // Base of the area (shell, plane, membrane) section properties: a material and a thickness.
    public class Struct2DProp : StructObj
    {
        // The optional settings an area property is made with.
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
