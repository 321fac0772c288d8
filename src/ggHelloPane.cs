namespace ZenviNia
{
    /// <summary>
    /// Licence message state; ValidLicense.bSuppressLicense hides the licence message box (the
    /// checks themselves still fail).
    /// </summary>
    internal class ggHelloPane
    {
        internal static readonly ggHelloPane ValidLicense = new ggHelloPane();
        internal bool bSuppressLicense;
    }
}
