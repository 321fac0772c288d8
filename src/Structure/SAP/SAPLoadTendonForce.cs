using SAP2000v1;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Jacking force or stress on a tendon, from one or both ends, with its losses.
    /// </summary>
    public class SAPLoadTendonForce : StructLoad
    {
        public enum SAPJACKPOSITION { I_END, J_END, BOTH }
        public enum SAPTENDONLOADTYPE { TENDONFORCE, TENDONSTRESS }
        internal SAPJACKPOSITION mJackPosition;
        internal SAPTENDONLOADTYPE mLoadType;
        internal double mValue;
        internal SAPTendonForceAtts mAtts;

        public SAPLoadTendonForce(int loadCase, int tendon, SAPJACKPOSITION jack, SAPTENDONLOADTYPE type, double value, SAPTendonForceAtts atts) : base(loadCase, tendon)
        {
            mJackPosition = jack;
            mLoadType = type;
            mValue = value;
            mAtts = atts;
        }
        /// <summary>
        /// A force is scaled by the unit factor, a stress also by the length scale squared; loss
        /// lengths by the length scale.
        /// </summary>
        internal override bool ApplyToModel(cSapModel model, double scale, double unitFactor)
        {
            SAPElem tendon = Model == null ? null : Model.AnalysisData.Elements[mAppliedTo];
            if (tendon == null)
                return false;
            double v = mValue * unitFactor / (mLoadType == SAPTENDONLOADTYPE.TENDONSTRESS ? scale * scale : 1);
            SAPTendonForceAtts a = mAtts ?? new SAPTendonForceAtts(0, 0, 0, 0, 0, 0, 0);
            return model.TendonObj.SetLoadForceStress(tendon.Name, LoadCaseName, (int)mJackPosition + 1, (int)mLoadType, v, a.CurvatureCoeff, a.WobbleCoeff / scale, a.LossAnchorage * scale,
                a.LossShortening * unitFactor / scale / scale, a.LossCreep * unitFactor / scale / scale, a.LossShrinkage * unitFactor / scale / scale, a.LossSteelRelax * unitFactor / scale / scale, true, StructObj.ObjectItemType) == 0;
        }
    }
}
