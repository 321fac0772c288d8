/*
 * Hidden Grasshopper component that creates thermal loads on curve elements through
 * pelnoVan.allocateLoadBeamThermal. Its gradient type comes from a dedicated ggLoadTempBeamType
 * parameter rather than an integer. It accepts a StructList in a GH_List, which gives one output
 * per allocated load, or a single valid GH_Beam, which gives one load, and warns otherwise.
 * Created load IDs are recorded in mExistData, so ClearData can remove them through
 * pelnoVan.clearLoads.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Grasshopper.Kernel;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;

using Rhino.Geometry;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using ZenviNia.Structure.StructLoads;
using ZenviNia.GGRhino;

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create ggLoadTempCrvSS, derived from GH_Component
    /// </summary>
    public class ssiLoadBeamTemp_OBSOLETE : ggGHComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ssiLoadBeamTemp_OBSOLETE()
          : base(ggGH.mPref + "LoadCrvTemp", "ggLCT", "Create Temperature Load for Curve Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while saved definitions can still
        /// create it through its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            pManager.AddNumberParameter("Thermal", "T", "Thermal Units as per ssiBake setting", GH_ParamAccess.item);

            ggLoadTempBeamType pParam = new ggLoadTempBeamType();
            // The persistent default means input 3 supplies a gradient type even when nothing is
            // wired.
            pParam.SetPersistentData(new GH_LoadTempBeamType());
            pManager.AddParameter(pParam, "Gradient", "G", "Temperature constant or Gradient", GH_ParamAccess.item);
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("CurveThermalLoads", "L", "Curve Element Thermal Loads", GH_ParamAccess.list);  }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
          IGH_Goo pGoo = null;
          GH_LoadCase gLC = null;
            // The load case and the element are both required. A failed read ends the method with
            // no output.
            if (DA.GetData(0, ref gLC) && DA.GetData(1, ref pGoo))
            {
                double dDegrees = 0;
                // The instance is built up front, so gradType.Value still has an object to return
                // if reading input 3 fails.
                GH_LoadTempBeamType gradType = new GH_LoadTempBeamType();
                DA.GetData(3, ref gradType);
                GH_List gList = pGoo as GH_List;
                // The return value is ignored, so dDegrees stays 0 when nothing is read.
                DA.GetData(2, ref dDegrees);
                if (gList != null)
                {
                    StructList list = gList.Value as StructList;
                    if (list != null)
                    {
                      // An empty frame list gets a warning and returns without allocating.
                      if (list.mFrameIds.Count == 0)
                      {
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "List " + list.Name + " does not contain frames");
                        return;
                      }
                      List<StructLoad> loads = pelnoVan.allocateLoadBeamThermal(gList.Value as StructList, (StructLoadCase)gLC.Value, gradType.Value , dDegrees);
                        // Recording the IDs lets ClearData remove these loads before the next
                        // solution.
                        mExistData.AddRange(loads.ConvertAll(x => x.ID));
                        DA.SetDataList(0, loads.ConvertAll(x => new GH_StructLoad(x)));
                        return;
                    }
                }
                // Also reached when the GH_List holds something other than a StructList. Only a
                // valid beam avoids the warning.
                GH_Beam gBeam = pGoo as GH_Beam;
                if (gBeam != null && gBeam.IsValid)
                {
                  StructLoad load = pelnoVan.allocateLoadBeamThermal(gBeam.Value, (StructLoadCase)gLC.Value, gradType.Value, dDegrees);
                  mExistData.Add(load.ID);
                  DA.SetData(0, new GH_StructLoad(load));
                }
                else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input E  must be of type Element List or Element");
            }
        }
        /// <summary> Clears the loads created by this component </summary>
        public override void ClearData()
        {
            // The IDs must reach clearLoads before the collection is emptied. base.ClearData runs
            // last.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary> Unique identifier of the component </summary>
        public override Guid ComponentGuid
        {
            // Grasshopper matches saved instances by this GUID, so it must stay fixed for existing
            // definitions to load this component.
            get { return new Guid("{348813C4-97CE-4e5f-A891-140D72690B7B}"); }
        }
    }
}
