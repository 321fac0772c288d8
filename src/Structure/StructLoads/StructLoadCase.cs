using ZenviNia.Ifc;

namespace ZenviNia.Structure.StructLoads
{
    // Base of the load patterns: the loads of one kind applied together.
    public class StructLoadCase : StructObj
    {
        public enum TYPE { DEAD, SUPERDEAD, LIVE, REDUCELIVE, QUAKE, WIND, SNOW, OTHER, MOVE, TEMPERATURE, ROOFLIVE, NOTIONAL, PATTERNLIVE, WAVE }
        internal IfcStructuralLoadGroup IfcLoadGroup = null;
        public int Index { get { return mId; } set { mId = value; } }
        public StructLoadCase() { }
        public StructLoadCase(int id, string name) : base(id, name) { }
    }
}
