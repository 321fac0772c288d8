/*
 * Grasshopper component that creates thermal loads on frame elements through
 * pelnoVan.allocateLoadBeamThermal. It takes a load case, a StructList or single beam, a
 * temperature value and a gradient type chosen by an integer. A list with no frames gets a
 * warning, and a list with frames produces one output per allocated load. A valid beam produces
 * one load, and other inputs get a warning. Created load IDs are kept in mExistData, so ClearData
 * can remove the loads through pelnoVan.clearLoads.
 */
using System;
using System.Collections.Generic;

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
    /// Component to create ggLoadBeamTemp, derived from GH_Component
    /// </summary>
    public class ggLoadBeamTemp : ggGHComp
    {
        public ggLoadBeamTemp()
          : base(ggGH.mPref + "LoadFrameTemp", "ggLFT", "Create Temperature Load for Frame Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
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
            // No unit input is read, so this value is passed to allocation unconverted.
            pManager.AddNumberParameter("Thermal", "T", "Thermal Units as per ssiBake setting", GH_ParamAccess.item);
            string[] sType = Enum.GetNames(typeof(StructLoadBeamTemp.TYPE));
            // The default integer is 0. Param(3) is the integer input just registered, and
            // setIntParameterWithEnum attaches the StructLoadBeamTemp.TYPE names to it.
            pManager.AddIntegerParameter("Gradient", "G", "Gradient " + ggGHBasic.summarizeEnum(sType), GH_ParamAccess.item, 0);
            ggGHBasic.setIntParameterWithEnum(pManager.Param(3) as Param_Integer, sType);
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
            // The load case and the element are required. If either read fails, nothing is
            // produced.
            if (DA.GetData(0, ref gLC) && DA.GetData(1, ref pGoo))
            {
                double temperature = 0;
                // The return value is ignored, so the temperature stays 0 if nothing is read.
                DA.GetData(2, ref temperature);
                // UNIFORM is used whenever input 3 yields no value.
                StructLoadBeamTemp.TYPE type = StructLoadBeamTemp.TYPE.UNIFORM;
                int val = 0;
                if( DA.GetData(3, ref val))
                {
                    try
                    {
                        type = (StructLoadBeamTemp.TYPE)val;
                    }
                    catch (Exception)
                    { }
                }
                GH_List gList = pGoo as GH_List;
                if (gList != null)
                {
                    StructList list = gList.Value as StructList;
                    if (list != null)
                    {
                        // An empty frame list gets a warning and returns before allocation.
                        if (list.mFrameIds.Count == 0)
                        {
                            AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "List " + list.Name + " does not contain frames");
                            return;
                        }
                        List<StructLoad> loads = pelnoVan.allocateLoadBeamThermal(gList.Value as StructList, (StructLoadCase)gLC.Value, type, temperature);
                        // Recording every ID lets ClearData remove these loads before the next
                        // solution.
                        mExistData.AddRange(loads.ConvertAll(x => x.ID));
                        DA.SetDataList(0, loads.ConvertAll(x => new GH_StructLoad(x)));
                        return;
                    }
                }
                // Reached for any non-StructList input. Only a valid beam is allocated, and
                // everything else falls to the warning.
                GH_Beam gBeam = pGoo as GH_Beam;
                if (gBeam != null && gBeam.IsValid)
                {
                    StructLoad load = pelnoVan.allocateLoadBeamThermal(gBeam.Value, (StructLoadCase)gLC.Value, type, temperature);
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
            // clearLoads needs the IDs before the collection is emptied. base.ClearData runs last.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary> Unique identifier of the component </summary>
        public override Guid ComponentGuid { get { return new Guid("{FBBBE88D-AA1D-4100-B3B4-9F8DBD0700ED}"); } }
    }


}
