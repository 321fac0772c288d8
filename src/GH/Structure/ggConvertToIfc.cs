/*
 * Builds a hidden Grasshopper component that passes a source file path and an optional output path
 * to pelnoVan.ExportToIFC and outputs the path it returns. Work happens only when Enabled is true
 * and a Source value is read. The IFC4 toggle chooses the model view, and the Analysis and Merge
 * toggles fill a ConvertToIfcOptions object sent with the paths. Any exception is caught and shown
 * as a warning, so the solution does not fail.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Ifc;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    public class ggConvertToIfc : ggGHSolveBase
    {
        protected override System.Drawing.Bitmap Icon => ZenviNia.Properties.Resources.logo_ifc24x24;

        public ggConvertToIfc() : base(ggGH.mPref + "ConvertToIfc", "ggCTI", "Convert from nominated file path to Ifc", ggGH.mGHCat, ggGH.mGHSubCat) { Hidden = true; }
        public override GH_Exposure Exposure => GH_Exposure.tertiary | GH_Exposure.obscure;
        protected override void RegisterInputParams(GH_InputParamManager pManager) {
            pManager.AddBooleanParameter("Enabled", "E", "Enabled", GH_ParamAccess.item, false);
            pManager.AddTextParameter("Source", "S", "Source file path (." + mStrFileExt + ")", GH_ParamAccess.item); 
            pManager.AddBooleanParameter("IFC4", "R", "IFC4 schema", GH_ParamAccess.item, true);
            pManager.AddTextParameter("Path", "P", "FilePath", GH_ParamAccess.item);
            pManager.AddBooleanParameter("Analysis", "A", "Include Structural Analysis definition", GH_ParamAccess.item, true);
            pManager.AddBooleanParameter("Merge", "M", "Merge adjacent linear elements into a common physical.  Element end releases (such as torsion) will prevent merge", GH_ParamAccess.item, true);
            // Enabled and Path are optional: Enabled falls back to its false default, and Path may
            // be left unwired.
            pManager[0].Optional = pManager[3].Optional = true;
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddTextParameter("Path", "P", "Path file to generated IFC file", GH_ParamAccess.item); }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            try
            {
                bool bEnabled = false;
                // The component does nothing unless Enabled reads true, so the Path output stays
                // unset while Enabled is false.
                if (DA.GetData(0, ref bEnabled) && bEnabled)
                {
                    string fPath = "";
                    if (DA.GetData(1, ref fPath))
                    {
                        // mEnabled is set only once a source path has been read, not merely when
                        // Enabled is true.
                        mEnabled = true;
                        bool bIFC4 = true;
                        DA.GetData(2, ref bIFC4);
                        string sOut = "";
                        // If Path is unwired, sOut keeps its empty value and that empty string is
                        // what gets passed to ExportToIFC.
                        DA.GetData(3, ref sOut);
                        bool bAnalysis = true, bMerge = true;
                        DA.GetData(4, ref bAnalysis);
                        DA.GetData(5, ref bMerge);
                        // True selects DesignTransferView and false selects CoordinationView_V2,
                        // for example IFC4 = false gives CoordinationView_V2.
                        ModelView view = bIFC4 ? ModelView.DesignTransferView : ModelView.CoordinationView_V2;
                        StructureAnalysisModel.ConvertToIfcOptions options = new StructureAnalysisModel.ConvertToIfcOptions();
                        options.MergeAdjacentCurveElements = bMerge;
                        options.GenerateStructureAnalysis = bAnalysis;
                        // The returned path, not sOut, is sent to the output.
                        string stPath = pelnoVan.ExportToIFC(view, fPath, sOut, options);
                        DA.SetData(0, stPath);
                    }
                }
            }
            catch (Exception e) { base.AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "ggIFC" + e.Message + e.StackTrace); }
        }
        public override Guid ComponentGuid => new Guid("147ac4f2-1d36-4739-a28b-05c61e3a35d8");
    }
}
