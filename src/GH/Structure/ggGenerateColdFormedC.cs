/*
 * Generates a cold-formed C profile shape from depth, flange breadth, lip depth, thickness and
 * root radius, and outputs it wrapped in a GH_StructProfileShape. Every dimension is scaled by
 * GGRhino.mScaleFromCAD before the StructCProperties is built. A non-positive depth or breadth, or
 * any missing dimension, leaves the output empty.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Data;
using Grasshopper;
using GH_IO.Serialization;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.GH.Structure;
using ZenviNia.Ifc;
using Grasshopper.Kernel.Types;
using Rhino.Runtime;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggGenerateColdFormedC : ggGHCompStructureAttributeFrame, ggGHFirstSolve
    {
        public ggGenerateColdFormedC() : base(ggGH.mPref + "GenerateC", "ggC", "Generates a ColdFormed C Section") { }
        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddNumberParameter("Depth", "D", "Depth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Breadth", "B", "Flange Breadth", GH_ParamAccess.item);
            pManager.AddNumberParameter("LipDepth", "L", "LipDepth", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thickness", "T", "Thickness", GH_ParamAccess.item);
            pManager.AddNumberParameter("RootRadius", "R", "Root Radius", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) { pManager.AddGeometryParameter("C Profile", "C", "Cold Formed C Profile", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            double d0 = 0, d1 = 0, d2 = 0, d3 = 0, d4 = 0;
            if (DA.GetData(0, ref d0))
            {
                // Depth must be positive, and breadth is checked the same way below. Either
                // failing ends the solve without a message.
                if (d0 <= 0)
                    return;
                DA.GetData(1, ref d1);
                if (d1 <= 0)
                    return;
                // The local names don't follow input order: d4 is lip depth, d3 is thickness and
                // d2 is root radius. They are reordered into the constructor's depth, breadth,
                // lip, thickness, radius order.
                if (DA.GetData(2, ref d4) && DA.GetData(3, ref d3) && DA.GetData(4, ref d2))
                {
                    // One factor scales all five dimensions. With a factor of 1000, for example, a
                    // depth of 0.2 becomes 200.
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    StructCProperties profile = new StructCProperties("", d0 * scale, d1 * scale, d4 * scale, d3 * scale, d2 * scale);
                    if (profile != null)
                        DA.SetData(0, new GH_StructProfileShape(profile));
                }
            }
        }
        public override Guid ComponentGuid { get { return new Guid("{4828B87B-11F2-415B-A2D0-ACDC801EC1D9}"); } }
        protected override System.Drawing.Bitmap Icon { get { return ZenviNia.Properties.Resources.props; } }
    }
}
