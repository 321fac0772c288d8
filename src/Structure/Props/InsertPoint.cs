namespace ZenviNia.Structure.Props
{
    // Where a frame's section sits on its line, in the order of the program's cardinal points.
    public enum InsertPoint
    {
        BottomLeft,
        BottomCenter,
        BottomRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        TopLeft,
        TopCenter,
        TopRight,
        Centroid,
        ShearCenter
    }
}
