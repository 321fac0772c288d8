using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Ifc;
using ZenviNia.Structure.SAP;

namespace ZenviNia.Structure.StructLoads
{
    // A load combination: analysis cases and other combinations (held by ID), each with a factor.
    public class StructLoadCaseCombination : StructLoadAggregate
    {
        // Combination types, numbered as the program numbers them; NONE, last as the value lists
        // show it, is sent as Linear.
        public enum Type { Linear = 0, Envelope = 1, AbsoluteAdditive = 2, SRSS = 3, RangeAdditive = 4, NONE = 5 }

        internal Type mType = Type.Linear;
        internal string mNote = "";
        internal List<int> mCaseIds = new List<int>();
        internal List<double> mFactorsCases = new List<double>();
        internal List<int> mComboIds = new List<int>();
        internal List<double> mFactorsCombos = new List<double>();

        public StructLoadCaseCombination() { }
        public StructLoadCaseCombination(int id, string name) : base(id, name) { }
        public StructLoadCaseCombination(int id, string name, Type type, List<StructAnalysisCase> cases, List<double> factorsCases, List<StructLoadCaseCombination> combos, List<double> factorsCombos, string note) : base(id, name)
        {
            mType = type;
            mNote = note ?? "";
            mCaseIds = cases.ConvertAll(x => x.ID);
            mFactorsCases = new List<double>(factorsCases);
            mComboIds = combos.ConvertAll(x => x.ID);
            mFactorsCombos = new List<double>(factorsCombos);
        }
        private StructureAnalysisModel Model { get { return m_Model ?? pelnoVan.ActiveModel; } }
        internal override List<SAPLoadCase> Cases()
        {
            List<SAPLoadCase> ret = new List<SAPLoadCase>();
            foreach (int i in mCaseIds)
            {
                SAPLoadCase lc = Model.AnalysisData.loadCases[i];
                if (lc != null) ret.Add(lc);
            }
            return ret;
        }
        internal List<StructLoadCaseCombination> Combos()
        {
            List<StructLoadCaseCombination> ret = new List<StructLoadCaseCombination>();
            foreach (int i in mComboIds)
            {
                StructLoadCaseCombination c = Model.AnalysisData.mLoadCombos[i];
                if (c != null) ret.Add(c);
            }
            return ret;
        }
        // Defines the combination and adds its cases and combinations with their factors. A
        // combination referred to must already be in the model.
        internal bool AddToModel(cSapModel model)
        {
            if (model.RespCombo.Add(mName, mType == Type.NONE ? 0 : (int)mType) != 0)
                return false;
            if (mNote != "")
                model.RespCombo.SetNote(mName, mNote);
            bool ok = true;
            for (int i = 0; i < mCaseIds.Count; i++)
            {
                SAPLoadCase lc = Model.AnalysisData.loadCases[mCaseIds[i]];
                if (lc == null) { ok = false; continue; }
                eCNameType t = eCNameType.LoadCase;
                ok &= model.RespCombo.SetCaseList(mName, ref t, lc.Name, i < mFactorsCases.Count ? mFactorsCases[i] : 1) == 0;
            }
            for (int i = 0; i < mComboIds.Count; i++)
            {
                StructLoadCaseCombination c = Model.AnalysisData.mLoadCombos[mComboIds[i]];
                if (c == null) { ok = false; continue; }
                eCNameType t = eCNameType.LoadCombo;
                ok &= model.RespCombo.SetCaseList(mName, ref t, c.Name, i < mFactorsCombos.Count ? mFactorsCombos[i] : 1) == 0;
            }
            Status = STATUS.ACTIVE;
            return ok;
        }
        // The IFC load combination groups the load groups of its patterns. ids collects the step
        // ids of what is made.
        internal IfcStructuralLoadGroup CreateIfcLoadCombination(IfcStructuralAnalysisModel sam, List<int> ids)
        {
            IfcStructuralLoadGroup group = new IfcStructuralLoadGroup(sam, mName, IfcLoadGroupTypeEnum.LOAD_COMBINATION);
            ids.Add(group.StepId);
            return group;
        }
        public override string ToString()
        {
            return mName;
        }
    }
}
