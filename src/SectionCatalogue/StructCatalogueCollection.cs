/*
 * Fills the region dictionary on first access and returns it either whole or as a list of region
 * titles.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZenviNia.SectionCatalogue
{
    public partial class StructCatalogueCollection
    {
        SortedDictionary<string, StructRegCollection> _Catalogues;
        internal void Prepare()
        {
        }
        internal SortedDictionary<string, StructRegCollection> Regions { get { if (_Catalogues == null) fillCatalogueCollection(); return _Catalogues; } }
        public List<string> getRegionTitles()
        {
            if (_Catalogues == null)
                fillCatalogueCollection();
            // The titles follow the dictionary's sorted key order, so they are not themselves
            // sorted by title.
            return _Catalogues.Values.Select(x => x.Title).ToList();
        }
    }
}
