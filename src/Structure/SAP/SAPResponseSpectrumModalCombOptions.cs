/*
 * Holds the modal and directional combination settings read by the response spectrum case. The
 * defaults are CQC modal and SRSS directional combination, ModalFactorOne 1, ModalFactorTwo 0,
 * DurationFactor 60 and DirectionalScaleFactor 1.
 */
namespace ZenviNia.Structure.SAP
{
    public class SAPResponseSpectrumModalCombOptions
    {
        internal double ModalFactorOne = 1, ModalFactorTwo, DurationFactor = 60, DirectionalScaleFactor = 1;
        internal ModalCombType ModalCombination;
        internal DirectionalCombination DirectionalCombinationType;
        /// <summary>
        /// Both enums are 0-based here, and the response spectrum case adds 1 to each when sending
        /// them.
        /// </summary>
        public enum ModalCombType : int
        {
            CQC = 0, SRSS = 1, ABS = 2, GMC = 3, TENPercent = 4, DoubleSum = 5
        }
        public enum DirectionalCombination : int
        {
            SRSS = 0, Absolute = 1, CQC3 = 2
        }
        public SAPResponseSpectrumModalCombOptions() { }
        public SAPResponseSpectrumModalCombOptions(ModalCombType type, double f1, double f2, double td, DirectionalCombination dircType, double dircScale)
        {
            ModalCombination = type; ModalFactorOne = f1; ModalFactorTwo = f2; DurationFactor = td; DirectionalCombinationType = dircType;  DirectionalScaleFactor = dircScale;
        }
    }
}
