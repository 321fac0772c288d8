/*
 * Hidden component that reports orientation planes for a list of finite elements. It collects each
 * element's ID, asks pelnoVan.getOrientations for the planes, and outputs them wrapped as
 * GH_Plane. Because it allocates nothing, it keeps no IDs to release.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using System.Windows.Forms;
using ZenviNia.Structure;
using ZenviNia.Structure.Elements;

namespace ZenviNia.GH.Structure
{
    public class ggElementOrientation : ggGHCompStructureAttributes
    {
        public ggElementOrientation()
          : base(ggGH.mPref + "Element Orientation", "ggEO", "Element Orientations")
        {
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Elements", "E", "Elements", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.Register_PlaneParam("Orientation Planes", "P", "Orientation Planes");
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            List<GH_FiniteElem> elements = new List<GH_FiniteElem>();
            // If no element list arrives, the component produces no output.
            if (!DA.GetDataList(0, elements))
                return;
            // IDs keep the input order, so entry i is the ID of element i.
            List<int> IDs = new List<int>(elements.Count);
            for (int i = 0; i < elements.Count; i++)
                IDs.Add(elements[i].Value.ID);
            // The plane list comes back from pelnoVan, and the output length follows its count
            // rather than the element count.
            List<Plane> planes = pelnoVan.getOrientations(IDs);
            List<GH_Plane> lPlanes = new List<GH_Plane>(planes.Count);
            for (int i = 0; i < planes.Count; i++)
                lPlanes.Add(new GH_Plane(planes[i]));
            DA.SetDataList(0, lPlanes);
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{a393ffa4-3412-4a0d-a972-b68d2067a1cf}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ggGH.mAddFE;
            }
        }
    }
}
