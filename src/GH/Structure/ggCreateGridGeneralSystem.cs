/*
 * A Grasshopper component that builds a general grid axis system from free curves. It allocates
 * one grid axis on the input plane, marks it General, and turns each label and non-null curve pair
 * into a GENERAL grid line with ordinate 0. The axis and grid IDs are tracked so that ClearData
 * releases them.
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
  public class ggCreateGridGeneralSystem : ggGHCompStructureElement
  {
    private List<int> mGrids = new List<int>();
    public ggCreateGridGeneralSystem() : base(ggGH.mPref + "CreateGridGeneralAxisSystem", "ggGGAS", "Generate a Grid Axis System") { }
    public override GH_Exposure Exposure => GH_Exposure.primary | GH_Exposure.obscure;

    protected override void RegisterInputParams(GH_InputParamManager pManager)
    {
      pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
      pManager.AddPlaneParameter("Axis Plane", "P", "Plane for ", GH_ParamAccess.item, Plane.WorldXY);
      pManager.AddTextParameter("Lables G", "LG", "General Grid Lables", GH_ParamAccess.list);
      pManager.AddCurveParameter("General Grids", "G", "List of Lines to Convert to  of General Grids.", GH_ParamAccess.list);
    }
    protected override void RegisterOutputParams(GH_OutputParamManager pManager)
    {
      pManager.AddGenericParameter("Grid Axis", "A", "Grid Axis", GH_ParamAccess.item);
      pManager.AddGenericParameter("Grids G", "G", "Vertical Grid Planes for General Grids", GH_ParamAccess.list);
    }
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
      if (DA.GetData(0, ref axisName) && DA.GetData(1, ref axisPlane))
      {
        List<string> labels = new List<string>();
        List<Curve> curves = new List<Curve>();
        List<GH_StructGridLine> ghGG = new List<GH_StructGridLine>();
        // Only the origin is scaled into model units; the axis directions are kept as given.
        Plane planeTemp = new Plane(axisPlane.Origin * ZenviNia.GGRhino.GGRhino.mScaleFromCAD, axisPlane.XAxis, axisPlane.YAxis);
        SAP.SAPGridAxis a = pelnoVan.allocateGridAxis(1, axisName, planeTemp, STRUCTAXISTYPE.GRID, null, null);
        a.General = true;
        mExistData.Add(a.ID);
        GH_StructAxis ghA = new GH_StructAxis(a);
        DA.SetData(0, ghA);
        // Curves are read only when labels are supplied, so with no labels the output list is
        // empty. A count mismatch reports an error and pairs items up to the shorter count. Null
        // curves are reported and skipped without shifting the label pairing.
        if (DA.GetDataList(2, labels))
        {
          DA.GetDataList(3, curves);
          if (labels.Count != curves.Count)
            AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Lables and Curve count do not match");
          for (int i = 0; i < Math.Min(labels.Count, curves.Count); i++)
          {
            if (curves[i] != null)
            {
              // The curve is duplicated before the CAD transform is applied, so the input curve is
              // left unchanged.
              Curve c = curves[i].DuplicateCurve(); c.Transform(ZenviNia.GGRhino.GGRhino.mXformFromCAD);
              SAP.SAPGridLine g = pelnoVan.allocateGridLine(0, labels[i], a.ID, SAP.SAPGridLine.GRIDLINETYPE.GENERAL, 0, c);
              mGrids.Add(g.ID);
              ghGG.Add(new GH_StructGridLine(g));
            }
            else
              AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Input Curve for General Grid Lines");
          }
        }
        DA.SetDataList(1, ghGG);
      }
    }



    public override bool Write(GH_IO.Serialization.GH_IWriter writer) => base.Write(writer);
    public override Guid ComponentGuid => new Guid("19804088-a96f-47c1-906f-f0279de24d74");
  protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.Axis;
  }
}
