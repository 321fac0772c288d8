using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Reads which database tables the analysis program has, holding data or not, by key and by
    /// name, so baking writes only tables the program has and loads their rows first.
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
            bool[] empty = new bool[0];
            if (version < 23 || model.DatabaseTables.GetAllTables(ref n, ref keys, ref tableNames, ref importTypes, ref empty) != 0)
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
