using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;

namespace ZenviNia.Structure.Design
{
    // Base of the design codes: which design the code is for and the code's name in the analysis
    // program. Subclasses carry the code's preferences and overwrites.
    public class SAPDesignCode
    {
        public enum Material { Steel, ConcreteFrame, Concrete, ColdFormed }
        // What a design run works on: the groups designed and the combinations checked.
        public class SAPDesignInputs
        {
            public List<StructList> DesignGroups = new List<StructList>();
            public List<StructLoadCaseCombination> DeflectionCombinations = new List<StructLoadCaseCombination>();
            public List<StructLoadCaseCombination> StrengthCombinations = new List<StructLoadCaseCombination>();
            public SAPDesignInputs() { }
        }
        internal Material ekp;
        internal string mCodeName;
        public Material DesignType { get { return ekp; } }

        public SAPDesignCode(Material material, string codeName)
        {
            ekp = material;
            mCodeName = codeName;
        }
        // Selects the code in the program; subclasses then send their preferences and overwrites.
        internal virtual bool ApplyToModel(cSapModel model)
        {
            switch (ekp)
            {
                case Material.Steel: return model.DesignSteel.SetCode(mCodeName) == 0;
                case Material.ColdFormed: return model.DesignColdFormed.SetCode(mCodeName) == 0;
                default: return model.DesignConcrete.SetCode(mCodeName) == 0;
            }
        }
        // Selects the groups to design and the strength and deflection combinations; null
        // entries are skipped.
        internal bool ApplyInputs(cSapModel model, SAPDesignInputs inputs)
        {
            int ret = 0;
            foreach (StructList l in inputs.DesignGroups)
                if (l != null)
                    ret |= ekp == Material.Steel ? model.DesignSteel.SetGroup(l.Name, true) : ekp == Material.ColdFormed ? model.DesignColdFormed.SetGroup(l.Name, true) : model.DesignConcrete.SetGroup(l.Name, true);
            foreach (StructLoadCaseCombination c in inputs.StrengthCombinations)
                if (c != null)
                    ret |= ekp == Material.Steel ? model.DesignSteel.SetComboStrength(c.Name, true) : ekp == Material.ColdFormed ? model.DesignColdFormed.SetComboStrength(c.Name, true) : model.DesignConcrete.SetComboStrength(c.Name, true);
            foreach (StructLoadCaseCombination c in inputs.DeflectionCombinations)
                if (c != null)
                    ret |= ekp == Material.Steel ? model.DesignSteel.SetComboDeflection(c.Name, true) : ekp == Material.ColdFormed ? model.DesignColdFormed.SetComboDeflection(c.Name, true) : 0;
            return ret == 0;
        }
        public override string ToString()
        {
            return ekp.ToString() + " " + mCodeName;
        }
    }
}
