namespace ggRhinoSAP.Properties
{
    /// <summary>
    /// The Rhino plug-in's message texts. No file holds them, so, like StringTable, each one is a
    /// placeholder made from its own name.
    /// </summary>
    internal class Resources
    {
        internal const string TextSAP1 = "#TextSAP1";
        internal const string TextSAP2 = "#TextSAP2";
        internal const string TextSAP3 = "#TextSAP3";
        internal const string TextSAP4 = "#TextSAP4";
        internal const string TextSAP5 = "#TextSAP5";
        internal const string TextSAP6 = "#TextSAP6";
        internal const string TextSAP7 = "#TextSAP7";
        internal const string TextSAP8 = "#TextSAP8";
        internal const string TextSAP9 = "#TextSAP9";
        internal const string TextSP10 = "#TextSP10";
        internal const string TextSAP11 = "#TextSAP11";
        internal const string TextSAP12 = "#TextSAP12";
        internal const string Null = "#Null";
    }
}
