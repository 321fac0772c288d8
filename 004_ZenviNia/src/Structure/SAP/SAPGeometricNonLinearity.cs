namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Geometric nonlinearity codes of a nonlinear case.
    /// </summary>
    public enum SAPGeometricNonLinearity
    {
        PDelta = 1,
        PDeltaAndLargeDisplacements = 2
    }
}
