namespace ZenviNia.Structure.Props
{
    // Constants of the profile outlines.
    internal static class aa
    {
        // cos 45°: where the middle of a quarter-circle fillet lies.
        internal const double ajr = 0.70710678118654752;
    }
}
