/*
 * A response spectrum applied load that adds nothing to its base; its constructor fills the
 * function, scale factor, angle and direction.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPResponseSpectrumAppliedLoad : SAPResponseAnalysisAppliedLoad
    {
        public SAPResponseSpectrumAppliedLoad() { }
        public SAPResponseSpectrumAppliedLoad(string function, double scalefactor, double angle, DIRECTION direction) : base(function, scalefactor, angle, direction) { }
    }
}
