using System.Collections.Generic;
using SAP2000v1;

namespace ZenviNia.Structure
{
    /// <summary>
    /// Table of the user-coefficient wind load patterns.
    /// </summary>
    public class WindPatternBaker : ExportContext
    {
        public WindPatternBaker(cSapModel model) : base(model, "Auto Wind - User Coefficients") { }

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
