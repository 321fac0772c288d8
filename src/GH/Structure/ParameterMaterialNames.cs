/*
 * Builds a menu-bearing parameter whose items come from pelnoVan.GenerateMaterialKeys, fed with
 * the region held by the ggMaterialLibrary component given to the constructor.
 */
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Rhino.Geometry;

using Karamba.GHopper.Structure;

namespace ZenviNia.GH.Structure
{
    public class ParameterMaterialNames : ParameterFromSet
    {
        private ggMaterialLibrary mComponent = null;
        public ParameterMaterialNames(ggMaterialLibrary component) : base(new Grasshopper.Kernel.GH_InstanceDescription("MaterialRegion", "M", "MaterialRegion", ggGH.mGHCat, ggGH.mGHSubCat)) { mComponent = component;  }
        /// <summary>
        /// The items are generated from mComponent.mRegion each time this runs. A null component
        /// passed to the constructor therefore throws here, not at construction.
        /// </summary>
        public override List<ToolStripMenuItem> getMenu(EventHandler handler) { return pelnoVan.GenerateMaterialKeys(mComponent.mRegion, handler); 
        }
        public override Guid ComponentGuid { get { return new Guid("{D1C3C662-205D-4D6F-8F85-0526A65BE686}"); } }
    }
}
