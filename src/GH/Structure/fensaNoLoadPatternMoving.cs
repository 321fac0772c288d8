/*
 * Grasshopper component that builds a moving-load pattern from a name, a duration, a load
 * discretization step and a list of vehicle load entries, and outputs it wrapped as a load case.
 * Each solve registers the new pattern with pelnoVan and records its ID in mExistData. ClearData
 * later releases every recorded ID, so each allocation is matched by a release across recomputes.
 */
using ZenviNia.Structure.SAP;
using Grasshopper;
using Grasshopper.Kernel;
using System.Collections.Generic;
using System;
using System.Linq;

namespace ZenviNia.GH.Structure
{
    public class fensaNoLoadPatternMoving : ggGHComp
    {
        public fensaNoLoadPatternMoving()
          : base(ggGH.mPref + "LoadPatternMoving", "ggLPM", "Create Moving Load Pattern", ggGH.mGHCat, ggGH.mGHSubCat + "Loads" )
        {            
        }

        public override Grasshopper.Kernel.GH_Exposure Exposure { get { return GH_Exposure.primary; } }

        protected override void RegisterInputParams(GH_Component.GH_InputParamManager pManager)
        {
            pManager.AddTextParameter("Name", "N", "Name", GH_ParamAccess.item);
            pManager.AddNumberParameter("Duration", "D", "Duration in application model units", GH_ParamAccess.item);
            pManager.AddNumberParameter("Discretize Load", "D", "Discretize Load every in application model units", GH_ParamAccess.item);
            pManager.AddGenericParameter("VehicleData", "V", "Pattern Vehicle Load Data", GH_ParamAccess.list);
        }
        protected override void RegisterOutputParams(GH_Component.GH_OutputParamManager pManager)
        {
            pManager.AddGenericParameter("MovingLoadPattern", "P", "Moving Load Pattern", GH_ParamAccess.item);
        }
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            string name = "";
            double time = 0, dist = 0;
            List<GH_PatternVehicleLoad> vehicleData = new List<GH_PatternVehicleLoad>();
            // All four inputs must yield data; if any GetData call fails, nothing is created,
            // output or allocated for this solve.
            if (DA.GetData(0, ref name) && DA.GetData(1, ref time) && DA.GetData(2, ref dist) && DA.GetDataList(3, vehicleData))
            {
                // The pattern is built with ID 0, and each vehicle wrapper is unwrapped to its
                // Value object.
                SAPLoadPatternMoving mp = new SAPLoadPatternMoving(0, name, time, dist, vehicleData.Select(x=>x.Value));
                GH_LoadCase res = new GH_LoadCase(mp);
                DA.SetData(0, res);
                // The ID is recorded after allocation, so ClearData releases the same key that
                // pelnoVan was given.
                pelnoVan.allocateLoadCase(mp);
                mExistData.Add(mp.ID);
            }
        }
        public override Guid ComponentGuid
        {
            get { return new Guid("62eedba7-1740-4525-8feb-770201660620"); }
        }
        protected override System.Drawing.Bitmap Icon
        {
            get
            {
                return ZenviNia.Properties.Resources.TributoryLoad;
            }
        }
        public override void ClearData()
        {
            // Releases each pattern allocated by earlier solves before the list is emptied;
            // clearing the list first would leave them allocated.
            for (int i = 0; i < mExistData.Count; i++)
                pelnoVan.releaseLoadCase(mExistData[i]);
            mExistData.Clear();
            base.ClearData();
        }
    }
}
