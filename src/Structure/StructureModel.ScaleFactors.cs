namespace ZenviNia.Structure
{
    public partial class StructureModel
    {
        public partial class ScaleFactors
        {
            /// <summary>
            /// Length units per metre.
            /// </summary>
            internal double Metres { get { return ScaleLength; } }
        }
    }
}
