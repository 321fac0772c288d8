/*
 * A Grasshopper component that allocates a tendon section property from a name, area, material and
 * a flag for modelling the tendon as loads. Notes and colour are optional. The result is output as
 * GH_StructPropSecTendon. If the name, area or material is missing, it returns with nothing
 * allocated. Every allocated section ID is kept in mExistData, and ClearData hands each one to
 * pelnoVan.releaseSectionProperty. This ties the lifetime of the allocations to the component's
 * data.
 */
using System;


using Rhino.Geometry;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

using Grasshopper.Kernel.Parameters;

using System.Drawing;

using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class fensaNoCreatePropTendon : ggGHCompStructureAttributeFrame
    {
        public fensaNoCreatePropTendon() : base(ggGH.mPref + "CreatePropTendon", "ggPT", "Create Tendon Property") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary | GH_Exposure.obscure; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Area", "A", "Tendon Area in Rhino Units", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "Property Material", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Model as Loads", "L", "Tendon Modelling Option, Default (False) is to model as Elements.", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Notes", "N", "Notes", GH_ParamAccess.item);
            pManager.AddColourParameter("Color", "C", "Color", GH_ParamAccess.item);
            // Notes and colour have no defaults. When unwired, notes stays "" and colour stays
            // Color.Empty.
            pManager[4].Optional = pManager[5].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Prop", "P", "Tendon Property", GH_ParamAccess.item); }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            string notes = "";
            if (DA.GetData(0, ref name))
            {
                double area = 0;
                if (DA.GetData(1, ref area))
                {
                    GH_StructMaterial material = null;
                    if (DA.GetData(2, ref material))
                    {
                        bool modelLoads = false;
                        DA.GetData(3, ref modelLoads);
                        DA.GetData(4, ref notes);
                        GH_Colour color = new GH_Colour(Color.Empty);
                        DA.GetData(5, ref color);
                        double scale = GGRhino.GGRhino.mScaleFromCAD;
                        // The area is multiplied by the scale twice because it is a squared
                        // length. An area of 100 with a scale of 0.001 becomes 100 × 0.001 × 0.001
                        // = 0.0001.
                        StructPropSec section = pelnoVan.allocatePropertyTendon(name, area * scale * scale, material.Value, modelLoads, color.Value, notes);
                        GH_StructPropSecTendon gh = new GH_StructPropSecTendon(section);

                        DA.SetData(0, gh);
                        // Recording the ID here is what lets ClearData release this section later.
                        mExistData.Add(section.ID);
                    }
                }
            }
        }
        /// <summary>
        /// Releases every section allocated since the last clear, then clears the list before the
        /// base clear runs.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            // Emptying the list after releasing stops the next ClearData from releasing the same
            // IDs a second time.
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid { get { return new Guid("{A13DF67E-6606-47AF-9252-FAD315F85BFD}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
