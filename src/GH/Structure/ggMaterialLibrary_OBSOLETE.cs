using System;
using System.Linq;
using System.Drawing;

using Grasshopper.Kernel;

using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// get standard material from library
    /// </summary>
    /// <seealso cref="Grasshopper.Kernel.GH_Component" />
    public class ggMaterialLibrary_OBSOLETE : ggCreateSAPMaterialBase
    {
        /// <summary>
        /// Hidden, but kept so that existing documents that reference its GUID still open.
        /// </summary>
        public override GH_Exposure Exposure
        {
            get { return GH_Exposure.hidden; }
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ggMaterialLibrary_OBSOLETE" /> class.
        /// </summary>
        public ggMaterialLibrary_OBSOLETE()
                : base(ggGH.mPref + "Material Std-Library", "ggML", "Use Sap Library Material, usually in C:\\Program Files (x86)\\Computers and Structures\\SAP2000 17\\Property Libraries")
        {
        }
        /// <summary>
        /// Unlike the newer library component, the name comes before the region here; the index
        /// reads rely on this order.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name of library material", GH_ParamAccess.item);
            // The region defaults to an empty string, which is passed through when left
            // unconnected.
            pManager.AddTextParameter("Region", "R", "Optional name of region", GH_ParamAccess.item, "");
            pManager[1].Optional = true;
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Material", "M", "Structural Material", GH_ParamAccess.item);
        }

        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        /// <param name="DA">The DA object is used to retrieve from inputs and store in outputs.</param>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string sName = "", region = "";
            if (DA.GetData(0, ref sName))
            {
                DA.GetData(1, ref region);

                // A null result means the name and region did not match a library entry.
                StructMaterial m = pelnoVan.allocateLibraryMaterial(region, sName);
                    if(m == null)
                    {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Unrecognized Material, please check inputs or contact Sam!");
                    return;
                }
                    DA.SetData(0, new GH_StructMaterial(m));
            }
        }

        /// <summary>
        /// Gets the unique ID for this component. Do not change this ID after release.
        /// </summary>
        public override Guid ComponentGuid
        {
            get { return new Guid("{8FFADC8F-8B34-480A-AC3E-23BD4F8BAEEB}"); }
        }

        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.rhMaterial;
            }
        }
    }
}
