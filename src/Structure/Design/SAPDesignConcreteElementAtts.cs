namespace ZenviNia.Structure.Design
{
    // Base of the concrete design settings a frame section carries (rebar materials).
    public class SAPDesignConcreteElementAtts
    {
        internal string mLongitudinalRebarMaterial = "";
        internal string mConfinementRebarMaterial = "";
        public SAPDesignConcreteElementAtts() { }
        public SAPDesignConcreteElementAtts(string longitudinalRebarMaterial, string confinementRebarMaterial)
        {
            mLongitudinalRebarMaterial = longitudinalRebarMaterial;
            mConfinementRebarMaterial = confinementRebarMaterial;
        }
    }
}
