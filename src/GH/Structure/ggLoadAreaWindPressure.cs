/*
 * Creates wind pressure loads on area elements from a pressure coefficient and a windward flag,
 * for a single element or a StructList. The coefficient is passed to
 * pelnoVan.allocateLoadWindPressure unchanged, with no unit conversion. As in the other load
 * creators, the IDs of created loads go into mExistData, and ClearData removes them through
 * pelnoVan.clearLoads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ZenviNia.Structure;
using ZenviNia.Structure.StructLists;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using StructLoads = ZenviNia.Structure.StructLoads;
namespace ZenviNia.GH.Structure
{
    public class ggLoadAreaWindPressure : ggGHComp
    {
        public ggLoadAreaWindPressure()
            : base(ggGH.mPref + "LoadAreaWindPressure", "ggWP", "Create Wind Pressure for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        public override GH_Exposure Exposure
        {
            get
            {
                return GH_Exposure.senary;
            }
        }
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Elements", "E", "Loaded Elements", GH_ParamAccess.item);
            // Cp is a plain number, and this component has no unit input.
            pManager.AddNumberParameter("Cp", "C", "Wind Pressure Coefficient", GH_ParamAccess.item);
            pManager.AddBooleanParameter("WindWard", "W", "WindWard", GH_ParamAccess.item, true);
        }
        protected override void RegisterOutputParams(GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("Wind Pressure", "W", "Wind Pressure", GH_ParamAccess.list);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo goo = null;
            GH_LoadCase loadCase = null;
            if (!DA.GetData(0, ref loadCase))
                return;
            if (!DA.GetData(1, ref goo))
                return;
            double val = 0;
            // Missing pattern, elements or coefficient ends the solve with no output.
            if (!DA.GetData(2, ref val))
                return;
            bool windward = true;
            // If input 3 gives nothing, windward stays true.
            DA.GetData(3, ref windward);
            // A list goes to the list overload. A single GH_SAPArea or GH_FiniteElem is wrapped in
            // a one-item list, and anything else raises an error.
            if (goo as GH_List != null)
            {
                List<StructLoads.StructLoad> loads = pelnoVan.allocateLoadWindPressure((goo as GH_List).Value as StructList, loadCase.Value, windward, val);
                List<GH_StructLoad> loads2 = new List<GH_StructLoad>(loads.Count);
                for (int i = 0; i < loads.Count; i++)
                {
                    loads2.Add(new GH_StructLoad(loads[i]));
                    // Storing the ID is what allows ClearData to remove this load when the
                    // component recomputes.
                    mExistData.Add(loads[i].ID);
                }
                DA.SetDataList(0, loads2);
            }
            else if (goo as GH_SAPArea != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadWindPressure((goo as GH_SAPArea).Value, loadCase.Value, windward, val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else if (goo as GH_FiniteElem != null)
            {
                StructLoads.StructLoad load = pelnoVan.allocateLoadWindPressure((goo as GH_FiniteElem).Value, loadCase.Value, windward, val);
                List<GH_StructLoad> loads = new List<GH_StructLoad>(1);
                loads.Add(new GH_StructLoad(load));
                mExistData.Add(load.ID);
                DA.SetDataList(0, loads);
            }
            else
                AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Element input must contain elements or group of elements!");
        }
        /// <summary>
        /// Loads are cleared by ID before mExistData is emptied, and base.ClearData runs last.
        /// </summary>
        public override void ClearData()
        {
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        public override Guid ComponentGuid
        {
            // Saved definitions refer to the component by this GUID.
            get { return new Guid("{34C11B68-0475-4D7D-8AAF-BDDB928DC204}"); }
        }
        protected override Bitmap Icon
        {
            get { return Properties.Resources.TributoryLoad; }
        }
    }
}
