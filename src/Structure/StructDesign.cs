using System.Collections.Generic;
using SAP2000v1;
using ZenviNia.Structure.Elements;

namespace ZenviNia.Structure
{
    /// <summary>
    /// A design run on the analysis model.
    /// </summary>
    public class StructDesign
    {
        /// <summary>
        /// Lists in output the load cases of the model that the design uses: those named in input
        /// and every modal case.
        /// </summary>
        internal virtual bool FindLoadCasesModals(cSapModel model, double scaleLength, List<string> input, List<string> output, List<IStructBeam> bars)
        {
            int n = 0;
            string[] names = new string[0];
            if (model.LoadCases.GetNameList(ref n, ref names) != 0)
                return false;
            foreach (string name in names)
            {
                eLoadCaseType type = eLoadCaseType.LinearStatic;
                int sub = 0;
                model.LoadCases.GetTypeOAPI(name, ref type, ref sub);
                if ((type == eLoadCaseType.Modal || input.Contains(name)) && !output.Contains(name))
                    output.Add(name);
            }
            return true;
        }
    }
}
