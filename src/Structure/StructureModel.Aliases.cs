namespace ZenviNia.Structure
{
    public partial class StructureModel
    {
        /// <summary>
        /// Key of the user string that drawn objects carry their model record under.
        /// </summary>
        internal static string can { get { return UserDataKeys.AttributeKey; } }
        internal AnalysisData crl { get { return AnalysisData; } }
        internal double crd { get { return AngleCosineTolerance; } }
        /// <summary>
        /// Whether generated names carry the object id (the model is enabled).
        /// </summary>
        internal bool cat
        {
            get
            {
                StructureAnalysisModel m = this as StructureAnalysisModel;
                return m != null && m.IsEnabled;
            }
        }

        public partial class ScaleFactors
        {
            /// <summary>
            /// Length units per metre.
            /// </summary>
            internal double Metres { get { return ScaleLength; } }
        }
    }
}
