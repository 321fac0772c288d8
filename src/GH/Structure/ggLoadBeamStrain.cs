/*
 * Grasshopper component that creates strain loads on frame elements through
 * pelnoVan.allocateLoadBeamStrain, from a load case, an element input and a strain value. A
 * StructList inside a GH_List yields one output per allocated load. A single valid GH_Beam yields
 * one load, and any other element input raises a warning. Each created load's ID is stored in
 * mExistData, so ClearData can remove those loads through pelnoVan.clearLoads.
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
    /// Component to create ggLoadBeamstrain, derived from GH_Component
    /// </summary>
    public class ggLoadBeamStrain : ggGHComp
    {
        public ggLoadBeamStrain()
          : base(ggGH.mPref + "LoadFrameStrain", "ggFS", "Create Strain Load for Frame Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure { get { return GH_Exposure.quinary; } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("LoadPattern", "P", "Load Pattern", GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Element or List of Elements", GH_ParamAccess.item);
            // There is no unit input, so the strain reaches allocation exactly as read.
            pManager.AddNumberParameter("Strain", "P", "Strain", GH_ParamAccess.item);
        }
        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Curve Element Strain Loads", "L", "Curve Element Strain Loads", GH_ParamAccess.list);  }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pGoo = null;
            GH_LoadCase gLC = null;
            // The load case and the element are both required. A failed read ends the method
            // silently.
            if (DA.GetData(0, ref gLC) && DA.GetData(1, ref pGoo))
            {
                GH_Number gStrain = null;
                // Read as GH_Number, so allocation takes the raw number from gStrain.Value. A
                // missing strain skips all work without a message.
                if (DA.GetData(2, ref gStrain))
                {
                    GH_List gList = pGoo as GH_List;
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
                          // The list is passed already cast, so allocation sees only its frames.
                          List<StructLoad> loads = pelnoVan.allocateLoadBeamStrain(list, (StructLoadCase)gLC.Value, gStrain.Value);
                            List<GH_StructLoad> output = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {   
                                // The ID is recorded before wrapping, so ClearData can remove this
                                // load later.
                                mExistData.Add(loads[i].ID);
                                output.Add(new GH_StructLoad(loads[i]));
                            }
                            DA.SetDataList(0, output);
                            return;
                        }
                    }
                    // Also reached when the GH_List holds something other than a StructList, which
                    // then ends in the warning below.
                    GH_Beam gBeam = pGoo as GH_Beam;
                  if (gBeam != null && gBeam.IsValid)
                  {
                    StructLoad load = pelnoVan.allocateLoadBeamStrain(gBeam.Value, (StructLoadCase)gLC.Value, gStrain.Value);
                    GH_StructLoad gLoad = new GH_StructLoad(load);
                    mExistData.Add(load.ID);
                    DA.SetData(0, gLoad);
                  }
                  else
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Input E  must be of type Element List or Element");
                }
            }
        }
        /// <summary> Clears the loads created by this component </summary>
        public override void ClearData()
        {
            // clearLoads needs the IDs before the collection is emptied. base.ClearData then wipes
            // the outputs.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary> Unique identifier of the component </summary>
        public override Guid ComponentGuid { get { return new Guid("{70044046-2699-4fd6-b234-bff873982fca}"); } }
    }
}
