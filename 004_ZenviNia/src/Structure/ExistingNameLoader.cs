using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Reads which database tables already hold data in the analysis program's model, by key and
    /// by name, so baking clears a table before it writes one that exists.
    /// </summary>
    internal static class ExistingNameLoader
    {
        // The table listing is only available from version 23 on.
        internal static bool FindGroup(cSapModel model, double version, out HashSet<string> names)
        {
            names = new HashSet<string>();
            int n = 0;
            string[] keys = new string[0], tableNames = new string[0];
            int[] importTypes = new int[0];
            if (version < 23 || model.DatabaseTables.GetAvailableTables(ref n, ref keys, ref tableNames, ref importTypes) != 0)
                return false;
            for (int i = 0; i < n; i++)
            {
                names.Add(keys[i]);
                names.Add(tableNames[i]);
            }
            return true;
        }
        internal static void LoadNames(cSapModel model, double version, out HashSet<string> names)
        {
            FindGroup(model, version, out names);
        }
    }
}
