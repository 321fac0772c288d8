/*
 * Grasshopper components that build and take apart a structural grid axis system held by pelnoVan.
 * The create component allocates one axis on a scaled copy of the input plane. It then allocates
 * X, Y, Z and general grid lines under that axis's ID and records every ID, so ClearData can
 * release them before the next solution. X and Y grids are drawn as lines across the full span of
 * the other direction's ordinates. Z grids carry only an ordinate, and general grids reuse
 * transformed copies of the input curves. The decompose component reads an axis back and sorts its
 * grid lines by type into label and geometry outputs.
 */
using System.Collections.Generic;
using Grasshopper.Kernel;
using ZenviNia.Structure.SAP;
using Rhino.Geometry;
using System;
using System.Linq;
using DB = GH_IO.Serialization;
using ZenviNia.Structure;

namespace ZenviNia.GH.Structure
{
    using GGRhino = ZenviNia.GGRhino.GGRhino;

    public class ggCreateGridSystem_OBSOLETE : ggGHCompStructureElement
    {
        /// <summary>
        /// IDs of grid lines allocated in earlier solutions; mExistData holds the axis IDs.
        /// </summary>
        private List<int> mGrids = new List<int>();
        public ggCreateGridSystem_OBSOLETE()
            : base(ggGH.mPref + "CreateGridAxisSystem", "ggGAS", "Generate a Grid Axis System")
        { }
        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.primary | GH_Exposure.obscure; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Axis Plane", "P", "Plane for ", GH_ParamAccess.item, Plane.WorldXY);
            pManager.AddTextParameter("Lables X", "LX", "X Co-ordinate Lables", GH_ParamAccess.list);
            pManager.AddNumberParameter("Grids X Ords", "X", "List of Ordinates for X-Direction grids.", GH_ParamAccess.list);
            pManager.AddTextParameter("Lables Y", "LY", "Y Co-ordinate Lables", GH_ParamAccess.list);
            pManager.AddNumberParameter("Grids Y Ords", "Y", "List of Ordinates for Y-Direction grids.", GH_ParamAccess.list);
            pManager.AddTextParameter("Lables Z", "LZ", "Z Co-ordinate Lables", GH_ParamAccess.list);
            pManager.AddNumberParameter("Grids Z Ords", "Z", "List of Ordinates for Z-Direction grids.", GH_ParamAccess.list);
            pManager.AddTextParameter("Lables G", "LG", "General Grid Lables", GH_ParamAccess.list);
            pManager.AddCurveParameter("General Grids", "G", "List of Lines to Convert to  of General Grids.", GH_ParamAccess.list);
            // Every list input is optional, so an axis can be made with only a name and a plane.
            pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = pManager[8].Optional = pManager[9].Optional = true;
        }

        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Grid Axis", "A", "Grid Axis", GH_ParamAccess.item);
            pManager.AddGenericParameter("Grids X", "X", "Vertical Grid Planes for Rectangular X Grids", GH_ParamAccess.list);
            pManager.AddGenericParameter("Grids Y", "Y", "Vertical Grid Planes for Rectangular Y Grids", GH_ParamAccess.list);
            pManager.AddGenericParameter("Grids Z", "Z", "Horizontal Grid Planes for Rectangular Z Grids", GH_ParamAccess.list);
            pManager.AddGenericParameter("Grids G", "G", "Vertical Grid Planes for General Grids", GH_ParamAccess.list);
        }
        /// <summary>
        /// Axes and grid lines are released through their own pelnoVan calls, each list before it
        /// is cleared, so that no recorded ID is lost before it is released.
        /// </summary>
        public override void ClearData()
        {
            foreach (int id in mExistData)
                pelnoVan.releaseAxis(id);
            mExistData.Clear();
            foreach (int id in mGrids)
                pelnoVan.releaseGridLine(id);
            mGrids.Clear();
            base.ClearData();
        }
        /// <summary>
        /// The axis is allocated and output first. Each grid family is then built only when its
        /// label list arrives, so ordinates given without labels produce no grid lines.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            Plane pln = Plane.WorldXY;
            string sLabel = null;
            double dScale = GGRhino.mScaleFromCAD;
            if (DA.GetData(0, ref sLabel) && DA.GetData(1, ref pln))
            {
                List<string> labelsX = new List<string>(), labelsY = new List<string>(), labelsZ = new List<string>(), labelsG = new List<string>();
                List<double> ordsX = new List<double>(), ordsY = new List<double>(), ordsZ = new List<double>();
                List<Curve> gridsG = new List<Curve>();
                List<GH_StructGridLine> gridsX = new List<GH_StructGridLine>(), gridsY = new List<GH_StructGridLine>(), gridsStoreys = new List<GH_StructGridLine>(), gridsFulls = new List<GH_StructGridLine>();
                // Only the origin is multiplied by the scale factor; the direction vectors are not
                // scaled, because they describe orientation and not a distance.
                Plane plnCopy = new Plane(pln.Origin * GGRhino.mScaleFromCAD, pln.XAxis, pln.YAxis);
                SAPGridAxis ga = pelnoVan.allocateGridAxis(1, sLabel, plnCopy);
                mExistData.Add(ga.ID);
                DA.SetData(0, new GH_StructAxis(ga));
                DA.GetDataList(3, ordsX); DA.GetDataList(5, ordsY); DA.GetDataList(7, ordsZ);
                // Sorted copies are used to find the extent of the rectangular grid, while the
                // unsorted lists keep their order so that each ordinate stays paired with the
                // label at the same index.
                List<double> orddX = new List<double>(ordsX), ordsYSort = new List<double>(ordsY);
                // With no Y ordinates, X grid lines run from 0 to 1 along the plane's Y axis, and
                // the same holds for Y grids with no X ordinates. These fallbacks are not
                // multiplied by dScale.
                double minY = 0, maxY = 1, minX = 0, maxX = 1;
                if (ordsYSort.Count > 0)
                {
                    ordsYSort.Sort();
                    minY = ordsYSort[0] * dScale;
                    maxY = ordsYSort.Last() * dScale;
                }
                if (orddX.Count > 0)
                {
                    orddX.Sort();
                    minX = orddX[0] * dScale;
                    maxX = orddX.Last() * dScale;
                }
                if (DA.GetDataList(2, labelsX))
                {
                    if (labelsX.Count != ordsX.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables X and Ordinates do not match");
                    // A count mismatch only raises a warning; the loop stops at the shorter list,
                    // so extra labels or ordinates are ignored.
                    for (int i = 0; i < Math.Min(labelsX.Count, ordsX.Count); i++)
                    {
                        // Example: with Y ordinates {6, 0, 3} and dScale 1000, minY is 0 and maxY
                        // is 6000. An X ordinate of 4 then gives a line from origin + XAxis*4000
                        // to origin + XAxis*4000 + YAxis*6000, so every X grid crosses the whole Y
                        // extent.
                        Vector3d startX = new Vector3d(plnCopy.XAxis * ordsX[i] * dScale + plnCopy.YAxis * minY); // Origin of where the grid lines will be drawn     
                        Vector3d endX = new Vector3d(plnCopy.XAxis * ordsX[i] * dScale + plnCopy.YAxis * maxY); // The end point of where the grid lines will be drawn        
                        LineCurve lnLine = new LineCurve(new Point3d(plnCopy.Origin + startX), new Point3d(plnCopy.Origin + endX));  // The end point of where the grid lines will be drawn       
                        SAPGridLine gl = pelnoVan.allocateGridLine(0, labelsX[i], ga.ID, SAPGridLine.GRIDLINETYPE.XGRID, ordsX[i] * dScale, lnLine);
                        mGrids.Add(gl.ID);
                        gridsX.Add(new GH_StructGridLine(gl));
                    }
                }
                if (DA.GetDataList(4, labelsY))
                {
                    if (labelsY.Count != ordsY.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables Y and Ordinates do not match");
                    for (int i = 0; i < Math.Min(labelsY.Count, ordsY.Count); i++)
                    {
                        // Mirrors the X case: the line sits at the scaled Y ordinate and spans
                        // from minX to maxX along the plane's X axis.
                        Vector3d startY = new Vector3d(plnCopy.YAxis * ordsY[i] * dScale + plnCopy.XAxis * minX);
                        Vector3d endY = new Vector3d(plnCopy.YAxis * ordsY[i] * dScale + plnCopy.XAxis * maxX);
                        LineCurve lnLine = new LineCurve(new Point3d(plnCopy.Origin + startY), new Point3d(plnCopy.Origin + endY));
                        SAPGridLine gl = pelnoVan.allocateGridLine(0, labelsY[i], ga.ID, SAPGridLine.GRIDLINETYPE.YGRID, ordsY[i] * dScale, lnLine);
                        mGrids.Add(gl.ID);
                        gridsY.Add(new GH_StructGridLine(gl));
                    }
                }
                if (DA.GetDataList(6, labelsZ))
                {
                    if (labelsZ.Count != ordsZ.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables Z and Ordinates do not match");
                    for (int i = 0; i < Math.Min(labelsZ.Count, ordsZ.Count); i++)
                    {
                        // Z grids are levels, so they are allocated with an ordinate and no curve.
                        SAPGridLine gl = pelnoVan.allocateGridLine(0, labelsZ[i], ga.ID, SAPGridLine.GRIDLINETYPE.ZGRID, ordsZ[i] * dScale, null);
                        mGrids.Add(gl.ID);
                        gridsStoreys.Add(new GH_StructGridLine(gl));
                    }
                }

                // General grids pair labels with curves instead of ordinates. The curve list is
                // read only when labels are present.
                if (DA.GetDataList(8, labelsG))
                {
                    DA.GetDataList(9, gridsG);
                    if (labelsG.Count != gridsG.Count)
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Lables G and Curve count do not match");
                    for (int i = 0; i < Math.Min(labelsG.Count, gridsG.Count); i++)
                    {
                        // A null curve is skipped with a warning. Its label is not used, and the
                        // remaining pairs keep their indices.
                        if (gridsG[i] == null)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input Curve for General Grid Lines");
                            continue;
                        }
                        // The curve is duplicated so that the Transform call changes only the
                        // copy, never the caller's input geometry.
                        Curve crv = gridsG[i].DuplicateCurve();
                        crv.Transform(GGRhino.mXformFromCAD);
                        // General grids have no single ordinate, so 0 is passed and the position
                        // comes from the transformed curve alone.
                        SAPGridLine gl = pelnoVan.allocateGridLine(0, labelsG[i], ga.ID, SAPGridLine.GRIDLINETYPE.GENERAL, 0, crv);
                        mGrids.Add(gl.ID);

                        gridsFulls.Add(new GH_StructGridLine(gl));
                    }
                }
                // All four grid lists are set even when empty, so each output gets a value on
                // every solution that passes the name and plane check.
                DA.SetDataList(1, gridsX); DA.SetDataList(2, gridsY); DA.SetDataList(3, gridsStoreys); DA.SetDataList(4, gridsFulls);
            }
        }
        /// <summary>
        /// Writes nothing beyond what the base class writes.
        /// </summary>
        public override bool Write(DB.GH_IWriter writer)
        {
            return base.Write(writer);
        }
        public override Guid ComponentGuid { get { return new Guid("503316b1-1cc3-4323-b8b3-fca1c7a04ac4"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.Axis; } }
    }
    /// <summary>
    /// The reverse of the grid system component: it takes an axis and returns its name, plane,
    /// storeys and grid lines, which it looks up in pelnoVan by the axis ID.
    /// </summary>
    public class ggDecomposeGridSystem : ggGHCompStructureElement {
        public ggDecomposeGridSystem()
            : base(ggGH.mPref + "DeconstructGridAxisSystem", "ggDGS", "Deconstruct Structural Grid System into Grids")
        { }
        public override GH_Exposure Exposure { get { return GH_Exposure.primary; } }
        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager) {
            pManager.AddGenericParameter("Grid Axis System", "G", "Structural Grid System to Decompose", GH_ParamAccess.item);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager) {
            pManager.AddTextParameter("Name", "P", "Model id of " + ggCreateFrame.mLabel + " Property", GH_ParamAccess.item);
            pManager.AddPlaneParameter("Axis Plane", "A", "Axis Curve", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Upper Story", "A", "First Node", GH_ParamAccess.item);
            pManager.AddGeometryParameter("Lower Story", "B", "Second Node", GH_ParamAccess.item);
            pManager.AddTextParameter("Lables X", "LX", "Orientation Vector", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Grids X", "X", "Name", GH_ParamAccess.list);
            pManager.AddTextParameter("Lables Y", "LY", "Unique Identifier", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Grids Y", "Y", "Rectangular Grid Y Grids", GH_ParamAccess.list);
            pManager.AddTextParameter("Lables Gen", "LG", "General Grid Labels", GH_ParamAccess.list);
            pManager.AddGeometryParameter("Grids Gen", "G", "General Grids", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA) {
            GH_StructAxis ga = null;
            if (DA.GetData(0, ref ga)) {
                SAPGridAxis axis = ga.Value as SAPGridAxis;
                // Upper and lower storeys are wrapped as GH_Storey so that they can leave through
                // the geometry outputs.
                DA.SetData(0, axis.Name); DA.SetData(1, axis.Axis); DA.SetData(2, new GH_Storey(axis.mUpperStory)); DA.SetData(3, new GH_Storey(axis.mLowerStory));
                List<string> labelsX = new List<string>(), labelsY = new List<string>(), labelsFulls = new List<string>();
                List<GH_StructGridLine> gridsX = new List<GH_StructGridLine>(), gridsY = new List<GH_StructGridLine>(), gridsFulls = new List<GH_StructGridLine>();
                // Grid lines are sorted by type; ZGRID levels go to no output.
                foreach (SAPGridLine gl in pelnoVan.retrieveGridLines(axis.ID)) {
                    if (gl.mGridLineType == SAPGridLine.GRIDLINETYPE.GENERAL) {
                        labelsFulls.Add(gl.Name); gridsFulls.Add(new GH_StructGridLine(gl));
                    } else if (gl.mGridLineType == SAPGridLine.GRIDLINETYPE.XGRID) {
                        labelsX.Add(gl.Name); gridsX.Add(new GH_StructGridLine(gl));
                    } else if (gl.mGridLineType == SAPGridLine.GRIDLINETYPE.YGRID) {
                        labelsY.Add(gl.Name); gridsY.Add(new GH_StructGridLine(gl));
                    }
                }
                // Each label list is filled in the same order as its grid list, so equal indices
                // in the two outputs refer to the same grid line.
                DA.SetDataList(4, labelsX); DA.SetDataList(5, gridsX); DA.SetDataList(6, labelsY); DA.SetDataList(7, gridsY); DA.SetDataList(8, labelsFulls); DA.SetDataList(9, gridsFulls);
            }
        }
        public override Guid ComponentGuid { get { return new Guid("173461ab-72b0-48c9-8782-57fc06f560b2"); } }
        protected override System.Drawing.Bitmap Icon { get { return ggGH.mAddBeam; } }
    }
}
