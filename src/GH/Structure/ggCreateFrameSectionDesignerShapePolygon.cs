/*
 * Turns a closed polyline drawn on the XY plane into a polygon section designer shape, with
 * optional corner radii for each point. SolveInstance checks that the curve is a closed
 * PolylineCurve with no point above a small Z tolerance, and reports errors without stopping. It
 * then reads the name and material, scales the polyline and radii by the CAD factor, wraps them in
 * StructGeoPerim and passes that to pelnoVan.allocateSDShape. A non-null result is wrapped at
 * centre 0,0 with no rotation and sent to the output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

using Rhino.DocObjects;

using ZenviNia.GGRhino;
using ZenviNia.Structure;
using ZenviNia.Structure.Props;
using ZenviNia.Structure.SAP;

namespace ZenviNia.GH.Structure
{
    public class ggCreateFrameSectionDesignerShapePolygon : ggGHCompStructureAttributeFrame
    {
        public ggCreateFrameSectionDesignerShapePolygon() : base(ggGH.mPref + "FrameSectionDesignerShapePolygon", "ggSDS", "Create a Section Designer Polygon Shape from a Polyline")
        {
        }

        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Shape", "P", "Section Designer Shape", GH_ParamAccess.item);
        }

        public override GH_Exposure Exposure { get { return GH_Exposure.quarternary; } }

        /// <summary>
        /// Releases each ID held in mExistData, then clears the list and the base data.
        /// </summary>
        public override void ClearData()
        {
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseSectionProperty(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }

        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddCurveParameter("Polyline Profile", "P", "Polyline should be closed a closed planar profile with reference to the global XY plane", GH_ParamAccess.item);
            pManager.AddTextParameter("Name", "N", "Name for Shape Property", GH_ParamAccess.item);
            pManager.AddGenericParameter("Material", "M", "The name of the material property for the shape. This is optional. The base material property of the Frame section property will be used if not assigned.", GH_ParamAccess.item);
            // Radii are read as a list, one value for each polyline point. They are optional, like
            // the name and material.
            pManager.AddNumberParameter("Radi", "R", "Optional List of Radius to be assciated to each point of the polyline", GH_ParamAccess.list);
            pManager[1].Optional = pManager[2].Optional = pManager[3].Optional = true;
        }

        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                Curve yCurve = null;
                if (DA.GetData(0, ref yCurve))
                {
                    Polyline polyline = null;
                    // Only a PolylineCurve yields a polyline; any other curve type leaves polyline
                    // null and goes to the error branch.
                    PolylineCurve yPolyline = yCurve as PolylineCurve;
                    if (yPolyline != null)
                        polyline = yPolyline.ToPolyline();
                    if (polyline != null && polyline.IsClosed)
                    {
                        Plane plane = Plane.Unset;
                        double dLength = polyline.Length;

                        // The Z tolerance is 0.01 multiplied by mScaleToCAD. For example, with a
                        // factor of 1000 the tolerance is 10, so a point at Z = 5 passes and one
                        // at Z = 15 raises the error.
                        double dTol = 0.01 * GGRhino.GGRhino.mScaleToCAD;
                        foreach (Point3d pt in polyline)
                            if (pt.Z > dTol)
                                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Ensure Section is Drawn on the XY Plane");
                    }
                    else
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curve should be a Closed Polyline");

                    string sName = "";
                    DA.GetData(1, ref sName);

                    IGH_Goo yGHMaterial = null;

                    string sMaterial = "";
                    GH_StructMaterial yGH_StructMaterial = null;
                    StructMaterial yMaterial = null;
                    if (DA.GetData(2, ref yGHMaterial))
                    {
                        yGH_StructMaterial = yGHMaterial as GH_StructMaterial;
                        if (yGH_StructMaterial != null)
                        {
                            yMaterial = yGH_StructMaterial.Value;
                            if (yMaterial != null)
                                sMaterial = yMaterial.Name;
                        }
                        else
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Invalid Material!");
                            return;
                        }
                    }
                    
                    // The polyline and the radii are scaled by the same factor about the world
                    // origin, so each radius stays in proportion to its edges. For example, with a
                    // factor of 0.001, a 500-long edge and a 50 radius become 0.5 and 0.05.
                    double scale = GGRhino.GGRhino.mScaleFromCAD;
                    List<double> lsRadi = new List<double>();
                    DA.GetDataList(3, lsRadi);
                    SAPSect ySect = null;
                    polyline.Transform(Transform.Scale(Plane.WorldXY.Origin, scale));
                    StructBaseProperties yBase = new StructGeoPerim(polyline) { mPointRadi = lsRadi.Select(x => x * scale).ToList() };
                    if(yBase != null)
                    {
                        // A polygon uses no catalogue, so an empty file name is passed.
                        ySect = pelnoVan.allocateSDShape(yBase, sName, yMaterial, "");
                        if (ySect != null)
                        {
                            ySect.Name = sName;
                            // The shape sits at the section designer origin with zero rotation,
                            // because the polyline's own coordinates already carry its position.
                            SAPSectDesignerShape yShape = new SAPSectDesignerShape(ySect, 0, 0, 0);
                            GH_StructPropShape yGHSect = new GH_StructPropShape(yShape);
                            DA.SetData(0, yGHSect);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including any raised while scaling or allocating, are reported as an
                // error message with the stack trace.
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, ex.Message + " " + ex.StackTrace);
            }
        }
        
        public override Guid ComponentGuid
        {
            get { return new Guid("{85381B14-990B-46CC-B040-A1F54C674B9C}"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.props;
            }
        }
    }
}
