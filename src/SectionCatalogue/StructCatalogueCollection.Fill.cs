using System.Collections.Generic;

namespace ZenviNia.SectionCatalogue
{
    public partial class StructCatalogueCollection
    {
        /// <summary>
        /// No regional section catalogue ships with the plug-in, so the collection starts empty.
        /// </summary>
        void fillCatalogueCollection()
        {
            _Catalogues = new SortedDictionary<string, StructRegCollection>();
        }
    }
}
