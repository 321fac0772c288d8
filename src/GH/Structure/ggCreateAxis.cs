/*
 * Grasshopper component that registers a local structural axis with pelnoVan from an input plane
 * and outputs it wrapped as GH_StructAxis. Each successful solve adds the axis ID to mExistData.
 * ClearData releases every recorded axis, so repeated solves do not leave earlier axes allocated.
 */
using System;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggCreateAxis : ggGHCompStructureElement
    {
        public ggCreateAxis()
          : base(ggGH.mPref + "CreateAxis", "ggAxis", "Create Structural Axis")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.tertiary; } }
        public override void ClearData()
        {
            // Releases must run before the list is cleared; otherwise the IDs would be lost and
            // the axes would stay allocated.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseAxis(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddPlaneParameter("Plane Axis", "P", "Plane orientation of local axis", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name of Local Axis", GH_ParamAccess.item, "GH AXIS");
            pManager.AddIntegerParameter("Low ID", "LID", "Lowest Acceptable Identification number", GH_ParamAccess.item, 1);
            // Name and Low ID carry defaults, so only the plane has to be connected.
            pManager[1].Optional = pManager[2].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Structure Local Axis", "A", "Structural Model Local Axis", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            GH_Plane ghp = null;
            // These local defaults match the registered ones, and GetData overwrites them whenever
            // the inputs carry data.
            GH_String zName = new GH_String("GH AXIS");
            GH_Integer zOrder = new GH_Integer(1);
            // Without a plane nothing is allocated and the output stays empty.
            if (DA.GetData(0, ref ghp))
            {
                DA.GetData(1, ref zName);
                DA.GetData(2, ref zOrder);
                STRUCTAXISTYPE type = STRUCTAXISTYPE.Local;
                // Only the origin is multiplied by mScaleFromCAD; the axis directions keep their
                // values. With a factor of 0.001, for example, an origin at (2000, 0, 500) becomes
                // (2, 0, 0.5).
                IStructAxis strAx = pelnoVan.allocateAxis(zOrder.Value, zName.Value, new Plane(ghp.Value.Origin * GGRhino.GGRhino.mScaleFromCAD, ghp.Value.XAxis, ghp.Value.YAxis), type);
                // A null result produces no output and records nothing.
                if (strAx != null)
                {
                    GH_StructAxis ghs = new GH_StructAxis(strAx);
                    DA.SetData(0, ghs);
                    // The ID is recorded only after success, so ClearData releases just the axes
                    // this component allocated.
                    mExistData.Add(strAx.ID);
                }
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("{b6e13dac-0285-4f93-96f6-8fb75ea7d750}"); }
        }
        protected override Bitmap Icon
        {
            get
            {
                return Properties.Resources.Axis;
            }
        }
    }
}
