using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Load pattern: its type and self weight multiplier. The loads that refer to it are held
    /// by the model.
    /// </summary>
    public class SAPLoadPattern : StructLoadCase
    {
        public enum LOADTYPE { DEAD, QUAKE, WIND, OTHER, WAVE }
        /// <summary>
        /// Program load pattern type code of each LOADTYPE value.
        /// </summary>
        internal static int[] LoadTypeCodes = { 1, 5, 6, 8, 14 };
        /// <summary>
        /// IFC action source of each LOADTYPE value.
        /// </summary>
        internal static IfcActionSourceTypeEnum[] IfcActionSources = { IfcActionSourceTypeEnum.DEAD_LOAD_G, IfcActionSourceTypeEnum.EARTHQUAKE_E, IfcActionSourceTypeEnum.WIND_W, IfcActionSourceTypeEnum.USERDEFINED, IfcActionSourceTypeEnum.WAVE };
        internal LOADTYPE mLoadType = LOADTYPE.DEAD;
        internal double mSelfWeightMltpr = 0;
        internal bool IsGenerated = false;

        public SAPLoadPattern(int id, string name, LOADTYPE type, double selfWeightMultiplier)
        {
            mId = id;
            Name = name;
            mLoadType = type;
            mSelfWeightMltpr = selfWeightMultiplier;
        }
        internal static LOADTYPE convertLoadType(eLoadPatternType type)
        {
            int i = System.Array.IndexOf(LoadTypeCodes, (int)type);
            return i < 0 ? LOADTYPE.OTHER : (LOADTYPE)i;
        }
        /// <summary>
        /// The loads of the model in this pattern, with their descriptions added to keywords.
        /// </summary>
        internal List<StructLoad> getLoads(List<string> keywords)
        {
            List<StructLoad> ans = new List<StructLoad>();
            if (m_Model == null)
                return ans;
            int n = m_Model.AnalysisData.mLoads.Last;
            for (int i = 1; i <= n; i++)
            {
                StructLoad l = m_Model.AnalysisData.mLoads[i];
                if (l != null && l.LoadCaseIndex == mId)
                {
                    ans.Add(l);
                    keywords.Add(l.ToString());
                }
            }
            return ans;
        }
        /// <summary>
        /// The pattern as a load case with the action source of its type; its self weight
        /// multiplier as the factor of self weight along global -Z.
        /// </summary>
        internal void CreateIfcLoadGroup(IfcStructuralAnalysisModel sam)
        {
            IfcLoadGroup = new IfcStructuralLoadCase(sam, Name) { ActionSource = IfcActionSources[(int)mLoadType], SelfWeightVector = mSelfWeightMltpr == 0 ? Rhino.Geometry.Vector3d.Unset : new Rhino.Geometry.Vector3d(0, 0, -mSelfWeightMltpr) };
        }
        /// <summary>
        /// Adds the pattern with its type and self weight multiplier.
        /// </summary>
        internal virtual bool ApplyToModel(cSapModel model, double scale)
        {
            int ret = model.LoadPatterns.Add(Name, (eLoadPatternType)LoadTypeCodes[(int)mLoadType], mSelfWeightMltpr, true);
            if (ret != 0)
                ggBasic.printMessage("Failed to add load pattern " + Name);
            return ret == 0;
        }
        public override string ToString()
        {
            return "LP (" + Name + ") " + mLoadType.ToString() + " " + mSelfWeightMltpr.ToString(ggBasic.niDOT);
        }
    }
}
