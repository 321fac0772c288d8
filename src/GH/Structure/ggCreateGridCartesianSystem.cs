/*
 * A Grasshopper component that builds a Cartesian grid axis system. It allocates one grid axis on
 * the input plane, then one grid line for each paired label and ordinate in the X, Y and Z
 * directions. It outputs wrappers for the axis and three grid-line lists. Every allocation goes
 * through pelnoVan, and the IDs are recorded in mExistData and mGrids so that ClearData can
 * release them. X and Y lines get finite line curves spanning the other direction's ordinate
 * range, while Z lines carry only an ordinate.
 */
using Rhino.Geometry;
using System.Collections.Generic;
using Grasshopper.Kernel;
using System;
using System.Linq;
using ZenviNia.Structure;

using SAP = ZenviNia.Structure.SAP;
namespace ZenviNia.GH.Structure
{
  public class ggCreateGridCartesianSystem : ggGHCompStructureElement
  {
    /// <summary>
    /// Holds the IDs of grid lines allocated by the latest solution. The axis ID is recorded in
    /// mExistData instead.
    /// </summary>
    private List<int> mGrids = new List<int>();
    public ggCreateGridCartesianSystem() : base(ggGH.mPref + "CreateGridCartesianAxisSystem", "ggGCAS", "Generate a Grid Axis System") { }
    public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Axis Plane", "P", "Plane for ", GH_ParamAccess.item, Plane.WorldXY);
      pManager.AddTextParameter("Lables X", "LX", "X Co-ordinate Lables", GH_ParamAccess.list);
      pManager.AddNumberParameter("Grids X Ords", "X", "List of Ordinates for X-Direction grids.", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables Y", "LY", "Y Co-ordinate Lables", GH_ParamAccess.list);
      pManager.AddNumberParameter("Grids Y Ords", "Y", "List of Ordinates for Y-Direction grids.", GH_ParamAccess.list);
      pManager.AddTextParameter("Lables Z", "LZ", "Z Co-ordinate Lables", GH_ParamAccess.list);
      pManager.AddNumberParameter("Grids Z Ords", "Z", "List of Ordinates for Z-Direction grids.", GH_ParamAccess.list);
      // Only the name and plane are required. A direction whose labels are absent is skipped, even
      // if its ordinates are given.
      pManager[2].Optional = pManager[3].Optional = pManager[4].Optional = pManager[5].Optional = pManager[6].Optional = pManager[7].Optional = true;
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Grid Axis", "A", "Grid Axis", GH_ParamAccess.item);
      pManager.AddGenericParameter("Grids X", "X", "Vertical Grid Planes for Rectangular X Grids", GH_ParamAccess.list);
      pManager.AddGenericParameter("Grids Y", "Y", "Vertical Grid Planes for Rectangular Y Grids", GH_ParamAccess.list);
      pManager.AddGenericParameter("Grids Z", "Z", "Horizontal Grid Planes for Rectangular Z Grids", GH_ParamAccess.list);
    }
    /// <summary>
    /// Releases the axes, then the grid lines, and empties both ID lists so that a later call does
    /// not release the same IDs again.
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
    protected override void SolveInstance(IGH_DataAccess DA)
    {
      Plane axisPlane = Plane.WorldXY;
      string axisName = null;
      // Each ordinate is multiplied by this CAD scale factor. The plane origin is scaled the same
      // way, but the plane axes are kept as given.
      double scale = ZenviNia.GGRhino.GGRhino.mScaleFromCAD;
      if (DA.GetData(0, ref axisName) && DA.GetData(1, ref axisPlane))
      {
        List<string> labelsx = new List<string>();
        List<string> labelsy = new List<string>();
        List<string> labelsz = new List<string>();
        List<double> ordsx = new List<double>();
        List<double> ordsy = new List<double>();
        List<double> ordsz = new List<double>();
        List<GH_StructGridLine> ghPX = new List<GH_StructGridLine>();
        List<GH_StructGridLine> ghPY = new List<GH_StructGridLine>();
        List<GH_StructGridLine> ghPZ = new List<GH_StructGridLine>();
        Plane planeTemp = new Plane(axisPlane.Origin * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, axisPlane.XAxis, axisPlane.YAxis);
        SAP.SAPGridAxis a = pelnoVan.allocateGridAxis(1, axisName, planeTemp, STRUCTAXISTYPE.GRID, null, null);
        mExistData.Add(a.ID);
        GH_StructAxis ghA = new GH_StructAxis(a);
        DA.SetData(0, ghA);
        DA.GetDataList(3, ordsx);
        DA.GetDataList(5, ordsy);
        DA.GetDataList(7, ordsz);
        // The sorted copies are used only to find each direction's extent. The unsorted lists stay
        // paired with their labels by index.
        List<double> ordxs = new List<double>(ordsx);
        List<double> ordys = new List<double>(ordsy);
        // When the other direction has no ordinates, the extent falls back to the unscaled range 0
        // to 1. XAxisMin/Max come from the Y ordinates because X grid lines run along the plane's
        // Y axis, and the reverse holds for Y.
        double XAxisMin = 0;
        double XAxisMax = 1;
        double YAxisMin = 0;
        double YAxisMax = 1;
        if (ordys.Count > 0)
        {
          ordys.Sort();
          XAxisMin = ordys[0] * scale;
          XAxisMax = ordys.Last() * scale;
        }
        if (ordxs.Count > 0)
        {
          ordxs.Sort();
          YAxisMin = ordxs[0] * scale;
          YAxisMax = ordxs.Last() * scale;
        }
        if (DA.GetDataList(2, labelsx))
        {
          // A count mismatch reports an error, but lines are still created for the shorter of the
          // two lists.
          if (labelsx.Count != ordsx.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Lables X and Ordinates do not match");
          for (int i = 0; i < Math.Min(labelsx.Count, ordsx.Count); i++)
          {
            // Example with scale 1: X ordinates {0, 5} and Y ordinates {8, 0, 3} give a Y extent
            // of 0 to 8, so the X grid at 5 runs from origin+5X to origin+5X+8Y. The ordinate
            // stored on the grid line is the scaled value.
            Vector3d v = new Vector3d(planeTemp.XAxis * ordsx[i] * scale + planeTemp.YAxis * XAxisMin);
            Vector3d v2 = new Vector3d(planeTemp.XAxis * ordsx[i] * scale + planeTemp.YAxis * XAxisMax);
            LineCurve c = new LineCurve(new Point3d(planeTemp.Origin + v), new Point3d(planeTemp.Origin + v2));
            SAP.SAPGridLine g = pelnoVan.allocateGridLine(0, labelsx[i], a.ID, SAP.SAPGridLine.GRIDLINETYPE.X, ordsx[i] * scale, c);
            mGrids.Add(g.ID);
            ghPX.Add(new GH_StructGridLine(g));
          }
        }
        if (DA.GetDataList(4, labelsy))
        {
          if (labelsy.Count != ordsy.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Lables Y and Ordinates do not match");
          for (int i = 0; i < Math.Min(labelsy.Count, ordsy.Count); i++)
          {
            Vector3d v = new Vector3d(planeTemp.YAxis * ordsy[i] * scale + planeTemp.XAxis * YAxisMin);
            Vector3d v2 = new Vector3d(planeTemp.YAxis * ordsy[i] * scale + planeTemp.XAxis * YAxisMax);
            LineCurve c = new LineCurve(new Point3d(planeTemp.Origin + v), new Point3d(planeTemp.Origin + v2));
            SAP.SAPGridLine g = pelnoVan.allocateGridLine(0, labelsy[i], a.ID, SAP.SAPGridLine.GRIDLINETYPE.Y, ordsy[i] * scale, c);
            mGrids.Add(g.ID);
            ghPY.Add(new GH_StructGridLine(g));
          }
        }
        if (DA.GetDataList(6, labelsz))
        {
          if (labelsz.Count != ordsz.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Labels Z and Ordinates do not match");
          for (int i = 0; i < Math.Min(labelsz.Count, ordsz.Count); i++)
          {
            // Z grid lines get no curve, only their scaled ordinate.
            SAP.SAPGridLine g = pelnoVan.allocateGridLine(0, labelsz[i], a.ID, SAP.SAPGridLine.GRIDLINETYPE.Z, ordsz[i] * scale, null);
            mGrids.Add(g.ID);
            ghPZ.Add(new GH_StructGridLine(g));
          }
        }
        DA.SetDataList(1, ghPX);
        DA.SetDataList(2, ghPY);
        DA.SetDataList(3, ghPZ);
      }
    }



    public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
    public override Guid ComponentGuid => new Guid("88f12c61-697d-4f09-bfd4-68c745cc6e57");
  protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.Axis;
  }
}
