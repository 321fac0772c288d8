/*
 * Defines a hyperstatic case by name and writes it to the analysis program, creating the case
 * before linking it to its base case.
 */
using SAP2000v1;

namespace ZenviNia.Structure.SAP
{
    /// <summary>
    /// Hyperstatic case built on a linear static base case, named.
    /// </summary>
    public class SAPLoadCaseHyperStatic : SAPLoadCase
    {
        internal string BaseCase;

        public SAPLoadCaseHyperStatic(string name, string baseCase) : base(name)
        {
            BaseCase = baseCase;
        }
        public override string ToString()
        {
            return "HS (" + Name + ")";
        }
        internal override bool ApplyToModel(cSapModel Model, double m)
        {
            Model.LoadCases.HyperStatic.SetCase(Name);
            // Success depends only on the base case call returning 0.
            return Model.LoadCases.HyperStatic.SetBaseCase(Name, BaseCase) == 0;
        }
    }
}
