using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// NZS 1170.5 response spectrum: site soil class, hazard factor Z, return period factor R,
    /// near fault distance D and spectrum type.
    /// </summary>
    public class SAPResponseSpectrumNZ1170 : SAPResponseSpectrum
    {
        public enum Version { NZ1170_2004 = 0, z2004 = 0 }
        public enum SOIL { A, B, C, D, E }
        // Numbered as the component lists them (from 0); the analysis program counts from 1.
        public enum SPECTRUMTYPE { ELASTIC, DESIGN }
        internal SOIL mSoil;
        public double mZ = 0.4, mR = 1, mD = 20;
        public SPECTRUMTYPE mSpectrumType = SPECTRUMTYPE.ELASTIC;

        public SAPResponseSpectrumNZ1170(int id, string name, Version version, SOIL soil, double dampRatio) : base(id, name, dampRatio)
        {
            mSoil = soil;
        }
        internal override bool ApplyToModel(cSapModel model, double scale)
        {
            return model.Func.FuncRS.SetNZS11705(Name, (int)mSpectrumType + 1, (int)mSoil + 1, mZ, mR, mD, mDampRatio) == 0;
        }
    }
}
