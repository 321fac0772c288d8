using System;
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
        // A value set for one frame, or for every frame of a group, instead of the code's preference.
        public class OverWrite<TNature> where TNature : struct
        {
            internal string mName = "";
            internal TNature mNature;
            internal double mValue;
            internal bool mIsGroup;
            public OverWrite() { }
            public OverWrite(string name, TNature nature, double value, bool isGroup)
            {
                mName = name;
                mNature = nature;
                mValue = value;
                mIsGroup = isGroup;
            }
            public override string ToString()
            {
                return mName + " " + mNature.ToString() + " " + mValue.ToString();
            }
        }
        // Sends the preferences, numbered in the order the program lists them, then the overwrites,
        // whose items are their nature's number plus first. With notGiven (codes whose components
        // default numbers to 0 or -1 for "not given"), a number (double) left at 0 or -1 is not
        // sent; flags and choices (int) always are.
        internal static bool Send<TNature>(Func<int, double, int> setPreference, Func<string, int, double, eItemType, int> setOverwrite, object[] values, IEnumerable<OverWrite<TNature>> overWrites, int first = 1, bool notGiven = false) where TNature : struct
        {
            int ret = 0;
            for (int i = 0; i < values.Length; i++)
                if (!notGiven || !(values[i] is double d) || d != 0 && d != -1)
                    ret |= setPreference(i + 1, Convert.ToDouble(values[i]));
            foreach (OverWrite<TNature> ow in overWrites)
                if (ow != null && Convert.ToInt32(ow.mNature) + first > 0)
                    ret |= setOverwrite(ow.mName, Convert.ToInt32(ow.mNature) + first, ow.mValue, ow.mIsGroup ? eItemType.Group : eItemType.Objects);
            return ret == 0;
        }
        internal Material mDesignType;
        internal string mCodeName;
        public Material DesignType { get { return mDesignType; } }

        public SAPDesignCode(Material material, string codeName)
        {
            mDesignType = material;
            mCodeName = codeName;
        }
        // Selects the code in the program; subclasses then send their preferences and overwrites.
        internal virtual bool ApplyToModel(cSapModel model)
        {
            switch (mDesignType)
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
                    ret |= mDesignType == Material.Steel ? model.DesignSteel.SetGroup(l.Name, true) : mDesignType == Material.ColdFormed ? model.DesignColdFormed.SetGroup(l.Name, true) : model.DesignConcrete.SetGroup(l.Name, true);
            foreach (StructLoadCaseCombination c in inputs.StrengthCombinations)
                if (c != null)
                    ret |= mDesignType == Material.Steel ? model.DesignSteel.SetComboStrength(c.Name, true) : mDesignType == Material.ColdFormed ? model.DesignColdFormed.SetComboStrength(c.Name, true) : model.DesignConcrete.SetComboStrength(c.Name, true);
            foreach (StructLoadCaseCombination c in inputs.DeflectionCombinations)
                if (c != null)
                    ret |= mDesignType == Material.Steel ? model.DesignSteel.SetComboDeflection(c.Name, true) : mDesignType == Material.ColdFormed ? model.DesignColdFormed.SetComboDeflection(c.Name, true) : 0;
            return ret == 0;
        }
        public override string ToString()
        {
            return mDesignType.ToString() + " " + mCodeName;
        }
    }
}
