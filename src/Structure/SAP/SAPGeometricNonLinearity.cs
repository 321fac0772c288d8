namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Geometric nonlinearity codes of a nonlinear case.
    /// </summary>
    public enum SAPGeometricNonLinearity
    {
        // The program's code for none; the values run from 0 without gaps, as the picker needs.
        None = 0,
        PDelta = 1,
        PDeltaAndLargeDisplacements = 2
    }
}
