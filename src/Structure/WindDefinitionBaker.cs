using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Table of the wind pressures of the user-coefficient wind load patterns.
    /// </summary>
    public class WindDefinitionBaker : ExportContext
    {
        public WindDefinitionBaker(cSapModel model) : base(model, "Auto Wind - User Coefficients - Wind Pressures") { }

        internal WindDefinitionHandle Find(string field) { return new WindDefinitionHandle(GetField(field)); }

        /// <summary>
        /// Removes the rows of the named patterns from the table as it is in the model.
        /// </summary>
        internal void DeleteMatching(WindDefinitionHandle h, ICollection<string> names)
        {
            if (!mLoaded)
                LoadExisting();
            RemoveRows(h.Field, names);
        }
    }
}
