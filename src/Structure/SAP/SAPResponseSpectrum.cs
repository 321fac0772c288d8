using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Base of the functions defined in the analysis program: response spectra and the PSD,
    /// steady state and time history functions.
    /// </summary>
    public class SAPResponseSpectrum : ResponseSpectra
    {
        internal double mDampRatio = 0.05;

        internal SAPResponseSpectrum(int id, string name, double dampRatio)
        {
            mId = id;
            Name = name;
            mDampRatio = dampRatio;
        }
        internal virtual bool ApplyToModel(cSapModel model, double scale)
        {
            return false;
        }
        public override string ToString()
        {
            return "FUNC (" + Name + ")";
        }
    }
}
