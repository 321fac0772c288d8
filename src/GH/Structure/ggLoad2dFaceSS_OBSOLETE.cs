/*
 * Hidden Grasshopper component that turns a load case, a list of area elements, a pressure, a face
 * selector and a pressure unit into pressure loads through pelnoVan.allocateLoad2dFace. The
 * pressure is scaled by a unit factor before allocation. The only accepted loaded input is a
 * StructList wrapped in a GH_List, and anything else gets a warning and no output. Each created
 * load's ID is stored in mExistData, so that ClearData can have pelnoVan.clearLoads remove those
 * loads before the component's data is discarded.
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

namespace ZenviNia.GH.Structure
{
    /// <summary>
    /// Component to create ggLoad2dFaceSS, derived from GH_Component
    /// </summary>
    public class ggLoad2dFaceSS_OBSOLETE : ggGHComp
    {
        /// <summary>
        /// Public Constructor
        /// </summary>
        public ggLoad2dFaceSS_OBSOLETE()
          : base(ggGH.mPref + "LoadAreaPressure", "ggAP", "Create Pressure Loads for Area Elements", ggGH.mGHCat, ggGH.mGHSubCat + "Loads Assign")
        {
        }
        /// <summary>
        /// Hidden exposure keeps the component off the toolbar, while Grasshopper can still
        /// instantiate it from saved definitions through its GUID.
        /// </summary>
        public override GH_Exposure Exposure { get { return GH_Exposure.hidden; } }
        /// <summary>
        /// Registers all the input parameters for this component.
        /// </summary>
        protected override void RegisterInputParams(GH_InputParamManager pManager)
        {
            // SolveInstance reads inputs by position: 0 load case, 1 areas, 2 pressure, 3 face, 4
            // unit. Inserting or reordering registrations here shifts every index there.
            pManager.AddGenericParameter("Load " + ggGH.mLabelLoadCase, ggGH.mLabelLoadCaseAbr, "Load " + ggGH.mLabelLoadCase, GH_ParamAccess.item);
            pManager.AddGenericParameter("Loaded Areas", "A", "Loaded Areas", GH_ParamAccess.item);
            pManager.AddNumberParameter("Load Pressure", "P", "Load Pressure", GH_ParamAccess.item);

            ParamAreaFace p2 = new ParamAreaFace();
            // The persistent default means input 3 yields a face even when nothing is wired to it.
            p2.SetPersistentData(new GH_SAPAreaFace());
            pManager.AddParameter(p2, "Face", "F", "Face", GH_ParamAccess.item);

            ParameterPressure p = new ParameterPressure();
            // Persistent value 1 is the default unit index, and setIntParameterWithEnum ties the
            // integer to the names of Units.Stress.
            p.SetPersistentData(1);
            ggGHBasic.setIntParameterWithEnum(p, Enum.GetNames(typeof(Units.Stress)));
            pManager.AddParameter(p, "Pressure Unit", "U", "Pressure Unit", GH_ParamAccess.item);
        }

        /// <summary>
        /// Registers all the output parameters for this component.
        /// </summary>
        protected override void RegisterOutputParams(GH_OutputParamManager pManager) { pManager.AddGenericParameter("Face Loads", "L", "Face Loads", GH_ParamAccess.list);  }
        /// <summary>
        /// This is the method that actually does the work.
        /// </summary>
        protected override void SolveInstance(IGH_DataAccess DA)
        {
            IGH_Goo pGoo = null;
            GH_LoadCase gLC = null;
            // The load case and the areas are both required. If either read fails, the method ends
            // with no output and no message.
            if (DA.GetData(0, ref gLC) && DA.GetData(1, ref pGoo))
            {
                double dPressure = 0;
                if (DA.GetData(2, ref dPressure))
                {
                    GH_SAPAreaFace pFace = null;
                    if (DA.GetData(3, ref pFace))
                    {
                        Units.Stress pUnitNew = Units.Stress.NOT_DEFINED;
                        int val = 0;
                        // The return value is ignored, so if nothing is read, val stays 0 and is
                        // cast as is.
                        DA.GetData(4, ref val);
                        try
                        {
                            pUnitNew = (Units.Stress)val;
                        }
                        catch (Exception)
                        { }
                        // The pressure is divided by the factor returned for the selected unit.
                        // For example, with a factor of 1000 a pressure of 5 becomes 5 × (1/1000)
                        // = 0.005. NOT_DEFINED leaves the pressure unscaled.
                        double dFactor = 1;
                        if (pUnitNew != Units.Stress.NOT_DEFINED)
                            dFactor = 1 / Units.GetPressureUnitFactor(pUnitNew);
                        GH_List gList = pGoo as GH_List;
                        if (gList != null && (gList.Value as StructList) != null)
                        {
                            // The already scaled pressure is passed, so the conversion happens
                            // once for every area in the list.
                            List<StructLoad> loads = pelnoVan.allocateLoad2dFace(gList.Value as StructList, (StructLoadCase)gLC.Value, pFace.Value, dFactor * dPressure, "");
                            List<GH_StructLoad> output = new List<GH_StructLoad>(loads.Count);
                            for (int i = 0; i < loads.Count; i++)
                            {
                                output.Add(new GH_StructLoad(loads[i]));
                                // Every allocated load is wrapped for output and its ID recorded,
                                // so the next ClearData removes it.
                                mExistData.Add(loads[i].ID);
                            }
                            DA.SetDataList(0, output);
                            return;
                        }
                        // Reached when input 1 is not a GH_List, or when its value is not a
                        // StructList.
                        AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, "Element input must contain elements or group of elements!");
                    }
                }
            }
        }
        /// <summary> Clears the loads created by this component </summary>
        public override void ClearData()
        {
            // The IDs must reach clearLoads before the collection is emptied, otherwise the
            // created loads could no longer be found. base.ClearData runs last to wipe the
            // outputs.
            pelnoVan.clearLoads(mExistData);
            mExistData.Clear();
            base.ClearData();
        }
        /// <summary> Unique identifier of the component </summary>
        public override Guid ComponentGuid { get { return new Guid("{406fb47c-6772-4992-9e2a-a3b7fdb10efc}"); } }
        protected override System.Drawing.Bitmap Icon { get { return Properties.Resources.TributoryLoad; } }
    }
}
